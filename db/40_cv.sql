-- CVs (CVDAL, y CVBLL por BaseBLL): datos, experiencia, educación, entrevistas e idiomas.
-- Las fechas se guardan como DATE y vuelven como 'yyyy-MM-dd'. rrhh_cvlanguage la llena el sitio público.
CREATE TABLE IF NOT EXISTS rrhh_cv (
    id INT AUTO_INCREMENT PRIMARY KEY,
    user_id INT NOT NULL DEFAULT 0,
    first_name VARCHAR(50) NULL, last_name VARCHAR(50) NULL, dni VARCHAR(10) NULL, reference VARCHAR(50) NULL,
    email VARCHAR(50) NULL, country VARCHAR(50) NULL, zip_code VARCHAR(10) NULL, phone VARCHAR(50) NULL,
    linkedin VARCHAR(200) NULL, date DATE NULL, birth_date DATE NULL,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS rrhh_experience (
    id INT AUTO_INCREMENT PRIMARY KEY,
    cv_id INT NOT NULL,
    company VARCHAR(255) NULL, charge VARCHAR(255) NULL, location VARCHAR(255) NULL,
    date_from DATE NULL, date_to DATE NULL, description TEXT NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL,
    KEY (cv_id)
);

CREATE TABLE IF NOT EXISTS rrhh_educaction (
    id INT AUTO_INCREMENT PRIMARY KEY,
    cv_id INT NOT NULL,
    institute VARCHAR(255) NULL, title VARCHAR(255) NULL, comments TEXT NULL,
    entry_date DATE NULL, end_date DATE NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL,
    KEY (cv_id)
);

CREATE TABLE IF NOT EXISTS rrhh_interview (
    id INT AUTO_INCREMENT PRIMARY KEY,
    cv_id INT NOT NULL,
    date DATE NULL, comments TEXT NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL,
    KEY (cv_id)
);

CREATE TABLE IF NOT EXISTS rrhh_language (
    id VARCHAR(10) PRIMARY KEY,
    name VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS rrhh_cvlanguage (
    id INT AUTO_INCREMENT PRIMARY KEY,
    cv_id INT NOT NULL,
    level VARCHAR(50) NULL,
    lenguage_id VARCHAR(10) NULL,
    KEY (cv_id)
);

INSERT INTO rrhh_language (id, name) SELECT v.id, v.name FROM (
    SELECT 'es' AS id, 'Español' AS name UNION ALL SELECT 'en', 'Inglés' UNION ALL SELECT 'pt', 'Portugués'
    UNION ALL SELECT 'fr', 'Francés' UNION ALL SELECT 'de', 'Alemán' UNION ALL SELECT 'it', 'Italiano') v
WHERE NOT EXISTS (SELECT 1 FROM rrhh_language l WHERE l.id = v.id);

DELIMITER //

-- 1 si algún término de la lista (separados por '|', ',' o ' ') está contenido en valor, o si la lista está vacía.
DROP FUNCTION IF EXISTS FN_Backend_CV_Contiene //
CREATE FUNCTION FN_Backend_CV_Contiene(valor VARCHAR(100), lista VARCHAR(500)) RETURNS INT DETERMINISTIC
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE t VARCHAR(500);
    IF lista IS NULL OR lista = '' THEN RETURN 1; END IF;
    SET lista = REPLACE(REPLACE(lista, ',', '|'), ' ', '|');
    WHILE i <= 1 + LENGTH(lista) - LENGTH(REPLACE(lista, '|', '')) DO
        SET t = SUBSTRING_INDEX(SUBSTRING_INDEX(lista, '|', i), '|', -1);
        IF t <> '' AND valor LIKE CONCAT('%', t, '%') THEN RETURN 1; END IF;
        SET i = i + 1;
    END WHILE;
    RETURN 0;
END //

-- Filtro común de la búsqueda y las exportaciones: apellido, DNI (sin puntos) y rango de la fecha de alta.
DROP FUNCTION IF EXISTS FN_Backend_CV_Filtro //
CREATE FUNCTION FN_Backend_CV_Filtro(pCv INT, pApellido VARCHAR(500), pDni VARCHAR(500), pDesde DATETIME, pHasta DATETIME)
    RETURNS INT READS SQL DATA
BEGIN
    RETURN EXISTS (SELECT 1 FROM rrhh_cv c WHERE c.id = pCv AND c.Activo = 1
        AND FN_Backend_CV_Contiene(c.last_name, pApellido) = 1
        AND FN_Backend_CV_Contiene(REPLACE(c.dni, '.', ''), REPLACE(pDni, '.', '')) = 1
        AND (pDesde IS NULL OR c.date >= DATE(pDesde))
        AND (pHasta IS NULL OR c.date <= DATE(pHasta)));
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Get //
CREATE PROCEDURE SP_Backend_CV_Get(IN Apellido VARCHAR(500), IN Dni VARCHAR(500), IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT c.id, c.user_id, c.first_name, c.last_name, c.dni, c.reference, c.email, c.country, c.zip_code, c.phone,
        c.linkedin, c.date, c.birth_date, c.Activo, c.FechaAlta, c.FechaEdicion, c.UsuarioAlta, c.UsuarioEdicion
    FROM rrhh_cv c WHERE FN_Backend_CV_Filtro(c.id, Apellido, Dni, FechaDesde, FechaHasta) = 1
    ORDER BY c.date DESC, c.id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Datos_Exportacion_Get //
CREATE PROCEDURE SP_Backend_CV_Datos_Exportacion_Get(IN Apellido VARCHAR(500), IN Dni VARCHAR(500), IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT c.id, c.user_id, c.first_name, c.last_name, c.dni, c.reference, c.email, c.country, c.zip_code, c.phone,
        c.linkedin, c.date, c.birth_date, c.Activo, c.FechaAlta, c.FechaEdicion, c.UsuarioAlta, c.UsuarioEdicion
    FROM rrhh_cv c WHERE FN_Backend_CV_Filtro(c.id, Apellido, Dni, FechaDesde, FechaHasta) = 1
    ORDER BY c.last_name, c.first_name, c.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Experiencia_Exportacion_Get //
CREATE PROCEDURE SP_Backend_CV_Experiencia_Exportacion_Get(IN Apellido VARCHAR(500), IN Dni VARCHAR(500), IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT e.id, e.cv_id, e.company, e.charge, e.location, e.date_from, e.date_to, e.description
    FROM rrhh_experience e WHERE FN_Backend_CV_Filtro(e.cv_id, Apellido, Dni, FechaDesde, FechaHasta) = 1
    ORDER BY e.cv_id, e.date_from DESC, e.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Educacion_Exportacion_Get //
CREATE PROCEDURE SP_Backend_CV_Educacion_Exportacion_Get(IN Apellido VARCHAR(500), IN Dni VARCHAR(500), IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT e.id, e.cv_id, e.institute, e.title, e.comments, e.entry_date, e.end_date
    FROM rrhh_educaction e WHERE FN_Backend_CV_Filtro(e.cv_id, Apellido, Dni, FechaDesde, FechaHasta) = 1
    ORDER BY e.cv_id, e.entry_date DESC, e.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Idioma_Exportacion_Get //
CREATE PROCEDURE SP_Backend_CV_Idioma_Exportacion_Get(IN Apellido VARCHAR(500), IN Dni VARCHAR(500), IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT i.id, i.cv_id, i.level, i.lenguage_id, COALESCE(l.name, i.lenguage_id) AS LanguageDescripcion
    FROM rrhh_cvlanguage i LEFT JOIN rrhh_language l ON l.id = i.lenguage_id
    WHERE FN_Backend_CV_Filtro(i.cv_id, Apellido, Dni, FechaDesde, FechaHasta) = 1
    ORDER BY i.cv_id, i.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Idioma_GetByCVID //
CREATE PROCEDURE SP_Backend_CV_Idioma_GetByCVID(IN CVID INT)
BEGIN
    SELECT i.id, i.cv_id, i.level, i.lenguage_id, COALESCE(l.name, i.lenguage_id) AS LanguageDescripcion
    FROM rrhh_cvlanguage i LEFT JOIN rrhh_language l ON l.id = i.lenguage_id
    WHERE i.cv_id = CVID ORDER BY i.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_DeleteByID //
CREATE PROCEDURE SP_Backend_CV_DeleteByID(IN CVID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE rrhh_cv c SET c.Activo = 0, c.UsuarioEdicion = UsuarioEdicion, c.FechaEdicion = NOW() WHERE c.id = CVID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Datos_Insert //
CREATE PROCEDURE SP_Backend_CV_Datos_Insert(IN FechaNacimiento DATE, IN Pais VARCHAR(50), IN Alta DATE, IN DNI VARCHAR(10),
    IN Email VARCHAR(50), IN Nombre VARCHAR(50), IN Apellido VARCHAR(50), IN LinkedIn VARCHAR(200), IN Telefono VARCHAR(50),
    IN Referencia VARCHAR(50), IN CodigoPostal VARCHAR(10), IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO rrhh_cv (first_name, last_name, dni, reference, email, country, zip_code, phone, linkedin, date, birth_date,
        Activo, FechaAlta, UsuarioAlta)
    VALUES (Nombre, Apellido, DNI, Referencia, Email, Pais, CodigoPostal, Telefono, LinkedIn, Alta, FechaNacimiento,
        1, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Datos_Update //
CREATE PROCEDURE SP_Backend_CV_Datos_Update(IN FechaNacimiento DATE, IN Pais VARCHAR(50), IN Alta DATE, IN DNI VARCHAR(10),
    IN Email VARCHAR(50), IN Nombre VARCHAR(50), IN Apellido VARCHAR(50), IN LinkedIn VARCHAR(200), IN Telefono VARCHAR(50),
    IN Referencia VARCHAR(50), IN CodigoPostal VARCHAR(10), IN UsuarioEdicion VARCHAR(50), IN CVID INT)
BEGIN
    UPDATE rrhh_cv c SET c.first_name = Nombre, c.last_name = Apellido, c.dni = DNI, c.reference = Referencia, c.email = Email,
        c.country = Pais, c.zip_code = CodigoPostal, c.phone = Telefono, c.linkedin = LinkedIn, c.date = Alta,
        c.birth_date = FechaNacimiento, c.UsuarioEdicion = UsuarioEdicion, c.FechaEdicion = NOW()
    WHERE c.id = CVID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Experiencia_Insert //
CREATE PROCEDURE SP_Backend_CV_Experiencia_Insert(IN Cargo VARCHAR(255), IN Compania VARCHAR(255), IN Cv_id INT,
    IN FechaDesde DATE, IN FechaHasta DATE, IN Descripcion TEXT, IN Ubicacion VARCHAR(255), IN UsuarioAlta VARCHAR(50))
BEGIN
    INSERT INTO rrhh_experience (cv_id, company, charge, location, date_from, date_to, description, FechaAlta, UsuarioAlta)
    VALUES (Cv_id, Compania, Cargo, Ubicacion, FechaDesde, FechaHasta, Descripcion, NOW(), UsuarioAlta);
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Experiencia_Update //
CREATE PROCEDURE SP_Backend_CV_Experiencia_Update(IN Cargo VARCHAR(255), IN Compania VARCHAR(255), IN FechaDesde DATE,
    IN FechaHasta DATE, IN Descripcion TEXT, IN Ubicacion VARCHAR(255), IN UsuarioEdicion VARCHAR(50), IN ExperienciaID INT)
BEGIN
    UPDATE rrhh_experience e SET e.company = Compania, e.charge = Cargo, e.location = Ubicacion, e.date_from = FechaDesde,
        e.date_to = FechaHasta, e.description = Descripcion, e.UsuarioEdicion = UsuarioEdicion, e.FechaEdicion = NOW()
    WHERE e.id = ExperienciaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Educacion_Insert //
CREATE PROCEDURE SP_Backend_CV_Educacion_Insert(IN Instituto VARCHAR(255), IN Titulo VARCHAR(255), IN Cv_id INT,
    IN FechaEntrada DATE, IN FechaFin DATE, IN Comentarios TEXT, IN UsuarioAlta VARCHAR(50))
BEGIN
    INSERT INTO rrhh_educaction (cv_id, institute, title, comments, entry_date, end_date, FechaAlta, UsuarioAlta)
    VALUES (Cv_id, Instituto, Titulo, Comentarios, FechaEntrada, FechaFin, NOW(), UsuarioAlta);
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Educacion_Update //
CREATE PROCEDURE SP_Backend_CV_Educacion_Update(IN Instituto VARCHAR(255), IN Titulo VARCHAR(255), IN FechaEntrada DATE,
    IN FechaFin DATE, IN Comentarios TEXT, IN UsuarioEdicion VARCHAR(50), IN EducacionID INT)
BEGIN
    UPDATE rrhh_educaction e SET e.institute = Instituto, e.title = Titulo, e.entry_date = FechaEntrada, e.end_date = FechaFin,
        e.comments = Comentarios, e.UsuarioEdicion = UsuarioEdicion, e.FechaEdicion = NOW()
    WHERE e.id = EducacionID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Entrevista_Insert //
CREATE PROCEDURE SP_Backend_CV_Entrevista_Insert(IN Comentarios TEXT, IN Cv_id INT, IN Fecha DATE, IN UsuarioAlta VARCHAR(50))
BEGIN
    INSERT INTO rrhh_interview (cv_id, date, comments, FechaAlta, UsuarioAlta)
    VALUES (Cv_id, Fecha, Comentarios, NOW(), UsuarioAlta);
END //

DROP PROCEDURE IF EXISTS SP_Backend_CV_Entrevista_Update //
CREATE PROCEDURE SP_Backend_CV_Entrevista_Update(IN Comentarios TEXT, IN Fecha DATE, IN UsuarioEdicion VARCHAR(50), IN EntrevistaID INT)
BEGIN
    UPDATE rrhh_interview e SET e.date = Fecha, e.comments = Comentarios, e.UsuarioEdicion = UsuarioEdicion, e.FechaEdicion = NOW()
    WHERE e.id = EntrevistaID;
END //

DELIMITER ;
