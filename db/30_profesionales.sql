-- Profesionales y áreas de práctica (ProfesionalDAL, AreaPracticaDAL). Las tablas profesionals_profesional y
-- profesionals_practicearea están en 02_comunes.sql; aquí los ítems de las áreas, los idiomas y los procedimientos.
CREATE TABLE IF NOT EXISTS profesionals_practiceareaitem (
    IdItem INT AUTO_INCREMENT PRIMARY KEY,
    IdProfesionalPracticeArea INT NOT NULL,
    Item_es TEXT NULL, Item_en TEXT NULL,
    KEY (IdProfesionalPracticeArea)
);

CREATE TABLE IF NOT EXISTS profesionals_language (
    id INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(50) NOT NULL
);
INSERT INTO profesionals_language (name) SELECT x.name FROM (SELECT 'Español' AS name UNION ALL SELECT 'Inglés'
    UNION ALL SELECT 'Portugués' UNION ALL SELECT 'Francés' UNION ALL SELECT 'Alemán' UNION ALL SELECT 'Italiano') x
WHERE NOT EXISTS (SELECT 1 FROM profesionals_language l WHERE l.name = x.name);

DELIMITER //

-- Profesionales

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_GetByID //
CREATE PROCEDURE SP_Backend_Profesional_GetByID(IN ProfesionalID INT)
BEGIN
    SELECT p.* FROM profesionals_profesional p WHERE p.id = ProfesionalID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_Insert //
CREATE PROCEDURE SP_Backend_Profesional_Insert(IN AreasPracticas VARCHAR(500), IN CV TEXT, IN CV_en TEXT, IN CV_es TEXT,
    IN Email VARCHAR(150), IN FechaEntrada DATETIME, IN Nombre VARCHAR(100), IN Genero VARCHAR(10), IN Idiomas VARCHAR(500),
    IN Iniciales VARCHAR(20), IN Rol VARCHAR(20), IN Apellido VARCHAR(100), IN Telefono VARCHAR(50), IN Foto VARCHAR(250),
    IN VCard VARCHAR(250), IN Orden INT, IN Slug VARCHAR(250), IN LinkedIn VARCHAR(250), IN UsuarioAlta VARCHAR(50),
    IN Cargo VARCHAR(200), IN Empresa VARCHAR(200), IN LinkPersonal VARCHAR(250), OUT RetParam INT)
BEGIN
    INSERT INTO profesionals_profesional (AreasPracticas, cv, cv_en, cv_es, email, entry_date, first_name, gender, Idiomas,
        initials, kind, last_name, phone, picture, vcard, view_order, slug, LinkedIn, Cargo, Empresa, LinkPersonal,
        visible, Activo, FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, CV, CV_en, CV_es, Email, FechaEntrada, Nombre, Genero, Idiomas,
        Iniciales, Rol, Apellido, Telefono, Foto, VCard, Orden, Slug, LinkedIn, Cargo, Empresa, LinkPersonal,
        1, 1, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_Update //
CREATE PROCEDURE SP_Backend_Profesional_Update(IN AreasPracticas VARCHAR(500), IN CV TEXT, IN CV_en TEXT, IN CV_es TEXT,
    IN Email VARCHAR(150), IN FechaEntrada DATETIME, IN Nombre VARCHAR(100), IN Genero VARCHAR(10), IN Idiomas VARCHAR(500),
    IN Iniciales VARCHAR(20), IN Rol VARCHAR(20), IN Apellido VARCHAR(100), IN Telefono VARCHAR(50), IN Foto VARCHAR(250),
    IN VCard VARCHAR(250), IN Orden INT, IN Slug VARCHAR(250), IN LinkedIn VARCHAR(250), IN UsuarioEdicion VARCHAR(50),
    IN ProfesionalID INT, IN Cargo VARCHAR(200), IN Empresa VARCHAR(200), IN LinkPersonal VARCHAR(250))
BEGIN
    UPDATE profesionals_profesional p SET p.AreasPracticas = AreasPracticas, p.cv = CV, p.cv_en = CV_en, p.cv_es = CV_es,
        p.email = Email, p.entry_date = FechaEntrada, p.first_name = Nombre, p.gender = Genero, p.Idiomas = Idiomas,
        p.initials = Iniciales, p.kind = Rol, p.last_name = Apellido, p.phone = Telefono, p.picture = Foto, p.vcard = VCard,
        p.view_order = Orden, p.slug = Slug, p.LinkedIn = LinkedIn, p.Cargo = Cargo, p.Empresa = Empresa,
        p.LinkPersonal = LinkPersonal, p.UsuarioEdicion = UsuarioEdicion, p.FechaEdicion = NOW()
    WHERE p.id = ProfesionalID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_Picture_Normalizar //
CREATE PROCEDURE SP_Backend_Profesional_Picture_Normalizar(IN ProfesionalID INT, IN Picture VARCHAR(250))
BEGIN
    UPDATE profesionals_profesional p SET p.picture = Picture WHERE p.id = ProfesionalID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_VCard_Normalizar //
CREATE PROCEDURE SP_Backend_Profesional_VCard_Normalizar(IN ProfesionalID INT, IN VCard VARCHAR(250))
BEGIN
    UPDATE profesionals_profesional p SET p.vcard = VCard WHERE p.id = ProfesionalID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_Habilitar //
CREATE PROCEDURE SP_Backend_Profesional_Habilitar(IN ProfesionalID INT, IN Habilitado INT)
BEGIN
    UPDATE profesionals_profesional p SET p.visible = Habilitado, p.FechaEdicion = NOW() WHERE p.id = ProfesionalID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_DeleteByID //
CREATE PROCEDURE SP_Backend_Profesional_DeleteByID(IN ProfesionalID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE profesionals_profesional p SET p.Activo = 0, p.UsuarioEdicion = UsuarioEdicion, p.FechaEdicion = NOW()
    WHERE p.id = ProfesionalID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_ComboProfesionales_Get //
CREATE PROCEDURE SP_Backend_Profesional_ComboProfesionales_Get()
BEGIN
    SELECT p.id AS Id, CONCAT(p.last_name, ', ', p.first_name) AS Descripcion
    FROM profesionals_profesional p WHERE p.Activo = 1 ORDER BY p.last_name, p.first_name;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_ComboIdiomas_Get //
CREATE PROCEDURE SP_Backend_Profesional_ComboIdiomas_Get()
BEGIN
    SELECT l.id AS Id, l.name AS Descripcion FROM profesionals_language l ORDER BY l.id;
END //

-- Artículos activos del profesional que se quedan sin ningún autor activo y visible (publications_article es de
-- la sección de artículos: si todavía no existe, no hay artículos que revisar).
DROP PROCEDURE IF EXISTS SP_Backend_Profesional_ChequearPublicacionesAutor //
CREATE PROCEDURE SP_Backend_Profesional_ChequearPublicacionesAutor(IN IdProfesional INT)
BEGIN
    IF EXISTS (SELECT 1 FROM information_schema.TABLES t WHERE t.TABLE_SCHEMA = DATABASE() AND t.TABLE_NAME = 'publications_article') THEN
        SELECT a.title_es AS Title, CAST(a.pub_date AS DATE) AS Date
        FROM publications_article a
        WHERE a.Activo = 1 AND FIND_IN_SET(IdProfesional, REPLACE(a.Autores, ' ', '')) > 0
          AND NOT EXISTS (SELECT 1 FROM profesionals_profesional p
                          WHERE FIND_IN_SET(p.id, REPLACE(a.Autores, ' ', '')) > 0 AND p.Activo = 1 AND p.visible = 1)
        ORDER BY a.pub_date;
    ELSE
        SELECT CAST(NULL AS CHAR) AS Title, CAST(NULL AS DATE) AS Date LIMIT 0;
    END IF;
END //

-- Áreas de práctica

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_Get //
CREATE PROCEDURE SP_Backend_AreaPractica_Get()
BEGIN
    SELECT a.*, pa.name_es AS AreaPracticaPadreNombre
    FROM profesionals_practicearea a LEFT JOIN profesionals_practicearea pa ON pa.id = a.parent_id
    WHERE a.Activo = 1 ORDER BY a.name_es;
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_GetByID //
CREATE PROCEDURE SP_Backend_AreaPractica_GetByID(IN AreaPracticaID INT)
BEGIN
    SELECT a.*, pa.name_es AS AreaPracticaPadreNombre
    FROM profesionals_practicearea a LEFT JOIN profesionals_practicearea pa ON pa.id = a.parent_id
    WHERE a.id = AreaPracticaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_Insert //
CREATE PROCEDURE SP_Backend_AreaPractica_Insert(IN AreaPracticaPadreID INT, IN Responsables VARCHAR(500),
    IN Name_es VARCHAR(200), IN Name_en VARCHAR(200), IN Header_es TEXT, IN Header_en TEXT, IN Description_es TEXT,
    IN Description_en TEXT, IN Slug VARCHAR(250), IN UsuarioAlta VARCHAR(50), IN Premio_es TEXT, IN Premio_en TEXT,
    OUT Identity INT)
BEGIN
    INSERT INTO profesionals_practicearea (parent_id, Responsables, name_es, name_en, Header_es, Header_en, description_es,
        description_en, slug, premio_es, premio_en, Activo, FechaAlta, UsuarioAlta)
    VALUES (AreaPracticaPadreID, Responsables, Name_es, Name_en, Header_es, Header_en, Description_es,
        Description_en, Slug, Premio_es, Premio_en, 1, NOW(), UsuarioAlta);
    SET Identity = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_Update //
CREATE PROCEDURE SP_Backend_AreaPractica_Update(IN AreaPracticaPadreID INT, IN Responsables VARCHAR(500),
    IN Name_es VARCHAR(200), IN Name_en VARCHAR(200), IN Header_es TEXT, IN Header_en TEXT, IN Description_es TEXT,
    IN Description_en TEXT, IN Slug VARCHAR(250), IN AreaPracticaID INT, IN UsuarioEdicion VARCHAR(50),
    IN Premio_es TEXT, IN Premio_en TEXT)
BEGIN
    UPDATE profesionals_practicearea a SET a.parent_id = AreaPracticaPadreID, a.Responsables = Responsables,
        a.name_es = Name_es, a.name_en = Name_en, a.Header_es = Header_es, a.Header_en = Header_en,
        a.description_es = Description_es, a.description_en = Description_en, a.slug = Slug, a.premio_es = Premio_es,
        a.premio_en = Premio_en, a.UsuarioEdicion = UsuarioEdicion, a.FechaEdicion = NOW()
    WHERE a.id = AreaPracticaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_DeleteByID //
CREATE PROCEDURE SP_Backend_AreaPractica_DeleteByID(IN AreaPracticaID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE profesionals_practicearea a SET a.Activo = 0, a.UsuarioEdicion = UsuarioEdicion, a.FechaEdicion = NOW()
    WHERE a.id = AreaPracticaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_ComboResponsables_Get //
CREATE PROCEDURE SP_Backend_AreaPractica_ComboResponsables_Get()
BEGIN
    SELECT p.id AS Id, CONCAT(p.last_name, ', ', p.first_name) AS Descripcion
    FROM profesionals_profesional p WHERE p.Activo = 1 ORDER BY p.last_name, p.first_name;
END //

-- Los ítems se reemplazan: se borran todos y se vuelven a insertar, en una transacción (AreaPracticaDAL.InsertItems).
DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_BorrarItems //
CREATE PROCEDURE SP_Backend_AreaPractica_BorrarItems(IN IdAreaPractica INT)
BEGIN
    DELETE FROM profesionals_practiceareaitem WHERE IdProfesionalPracticeArea = IdAreaPractica;
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_InsertItem //
CREATE PROCEDURE SP_Backend_AreaPractica_InsertItem(IN IdAreaPractica INT, IN Item_es TEXT, IN Item_en TEXT)
BEGIN
    INSERT INTO profesionals_practiceareaitem (IdProfesionalPracticeArea, Item_es, Item_en)
    VALUES (IdAreaPractica, Item_es, Item_en);
END //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_Items_GetByArea //
CREATE PROCEDURE SP_Backend_AreaPractica_Items_GetByArea(IN IdArea INT)
BEGIN
    SELECT i.IdItem, i.IdProfesionalPracticeArea, i.Item_es, i.Item_en
    FROM profesionals_practiceareaitem i WHERE i.IdProfesionalPracticeArea = IdArea ORDER BY i.IdItem;
END //

DELIMITER ;
