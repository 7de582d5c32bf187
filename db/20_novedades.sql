-- Novedades (NovedadDAL), tipos de novedad, novedades personalizadas (NovedadPersonalizadaDAL) y publicaciones
-- externas (PublicacionExternaDAL), con los procedimientos de la importación masiva desde Excel.
-- Las listas de áreas y profesionales/autores se guardan como llegan: ids separados por comas.
CREATE TABLE IF NOT EXISTS publications_novedadkind (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Descripcion VARCHAR(100) NOT NULL
);

INSERT INTO publications_novedadkind (id, Descripcion) SELECT 1, 'Noticia' WHERE NOT EXISTS (SELECT 1 FROM publications_novedadkind WHERE id = 1);
INSERT INTO publications_novedadkind (id, Descripcion) SELECT 2, 'Evento' WHERE NOT EXISTS (SELECT 1 FROM publications_novedadkind WHERE id = 2);
INSERT INTO publications_novedadkind (id, Descripcion) SELECT 3, 'Reconocimiento' WHERE NOT EXISTS (SELECT 1 FROM publications_novedadkind WHERE id = 3);

CREATE TABLE IF NOT EXISTS publications_novedad (
    id INT AUTO_INCREMENT PRIMARY KEY,
    kind_id INT NULL,
    date DATE NULL,
    title_es VARCHAR(250) NULL, title_en VARCHAR(250) NULL,
    header_es TEXT NULL, header_en TEXT NULL,
    detail_es LONGTEXT NULL, detail_en LONGTEXT NULL,
    featured INT NOT NULL DEFAULT 0, tordevik_news INT NOT NULL DEFAULT 0, news_section INT NOT NULL DEFAULT 0,
    imagen VARCHAR(100) NULL, ImagenPosY VARCHAR(20) NULL, ImagenEsVertical BOOL NULL,
    slug VARCHAR(300) NULL,
    AreasPracticas VARCHAR(500) NULL, Profesionales VARCHAR(500) NULL,
    Activo BOOL NOT NULL DEFAULT 1, Visible BOOL NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS publications_novedadpersonalizada (
    id INT AUTO_INCREMENT PRIMARY KEY,
    date DATE NULL,
    title_es VARCHAR(254) NULL, title_en VARCHAR(254) NULL,
    header_es TEXT NULL, header_en TEXT NULL,
    link_es VARCHAR(255) NULL, link_en VARCHAR(255) NULL,
    slug VARCHAR(300) NULL,
    meta_title_es VARCHAR(254) NULL, meta_title_en VARCHAR(254) NULL,
    meta_description_es TEXT NULL, meta_description_en TEXT NULL,
    picture VARCHAR(254) NULL, picture_description VARCHAR(50) NULL, colorFuente VARCHAR(50) NULL,
    Autores VARCHAR(500) NULL, AreasPracticas VARCHAR(500) NULL,
    Activo BOOL NOT NULL DEFAULT 1, visible INT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS publications_publicacionexterna (
    id INT AUTO_INCREMENT PRIMARY KEY,
    pub_date DATE NULL,
    kind VARCHAR(50) NULL,
    title_es VARCHAR(512) NULL, title_en VARCHAR(512) NULL,
    header_es TEXT NULL, header_en TEXT NULL,
    content_es LONGTEXT NULL, content_en LONGTEXT NULL,
    Autores VARCHAR(500) NULL, AreasPracticas VARCHAR(500) NULL,
    Activo BOOL NOT NULL DEFAULT 1, visible INT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

DELIMITER //

-- 1 si buscados está vacío o si alguno de sus valores (separados por sep) está en lista:
-- sep ',' compara ids (FIND_IN_SET), otro separador busca cada palabra dentro del texto.
DROP FUNCTION IF EXISTS FN_Backend_Novedad_Coincide //
CREATE FUNCTION FN_Backend_Novedad_Coincide(lista LONGTEXT, buscados TEXT, sep CHAR(1)) RETURNS INT DETERMINISTIC
BEGIN
    DECLARE i INT DEFAULT 1;
    DECLARE v VARCHAR(250);
    IF buscados IS NULL OR TRIM(buscados) = '' THEN RETURN 1; END IF;
    WHILE i <= 1 + LENGTH(buscados) - LENGTH(REPLACE(buscados, sep, '')) DO
        SET v = TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(buscados, sep, i), sep, -1));
        IF v <> '' AND IF(sep = ',', FIND_IN_SET(v, REPLACE(IFNULL(lista, ''), ' ', '')), LOCATE(v, IFNULL(lista, ''))) > 0 THEN
            RETURN 1;
        END IF;
        SET i = i + 1;
    END WHILE;
    RETURN 0;
END //

-- ---------------------------------------------------------------- Novedades

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_Get //
CREATE PROCEDURE SP_Backend_Novedad_Get(IN AreasPracticas TEXT, IN Profesionales TEXT, IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT n.id, n.kind_id, DATE_FORMAT(n.date, '%Y-%m-%d') AS date, n.title_es, n.title_en, n.header_es, n.header_en,
        n.detail_es, n.detail_en, n.featured, n.tordevik_news, n.news_section, n.imagen, n.ImagenPosY, n.ImagenEsVertical,
        n.slug, n.AreasPracticas, n.Profesionales, n.Activo, n.Visible, n.FechaAlta, n.FechaEdicion, n.UsuarioAlta, n.UsuarioEdicion
    FROM publications_novedad n
    WHERE n.Activo = 1
        AND FN_Backend_Novedad_Coincide(n.AreasPracticas, AreasPracticas, ',') = 1
        AND FN_Backend_Novedad_Coincide(n.Profesionales, Profesionales, ',') = 1
        AND (FechaDesde IS NULL OR n.date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR n.date <= DATE(FechaHasta))
    ORDER BY n.date DESC, n.id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_GetByID //
CREATE PROCEDURE SP_Backend_Novedad_GetByID(IN NovedadID INT)
BEGIN
    SELECT n.id, n.kind_id, DATE_FORMAT(n.date, '%Y-%m-%d') AS date, n.title_es, n.title_en, n.header_es, n.header_en,
        n.detail_es, n.detail_en, n.featured, n.tordevik_news, n.news_section, n.imagen, n.ImagenPosY, n.ImagenEsVertical,
        n.slug, n.AreasPracticas, n.Profesionales, n.Activo, n.Visible, n.FechaAlta, n.FechaEdicion, n.UsuarioAlta, n.UsuarioEdicion
    FROM publications_novedad n
    WHERE n.id = NovedadID AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_Insert //
CREATE PROCEDURE SP_Backend_Novedad_Insert(IN AreasPracticas VARCHAR(500), IN Profesionales VARCHAR(500), IN Date DATE,
    IN Detail_en LONGTEXT, IN Detail_es LONGTEXT, IN Featured INT, IN Header_en TEXT, IN Header_es TEXT, IN Imagen VARCHAR(100),
    IN KindID INT, IN Title_en VARCHAR(250), IN Title_es VARCHAR(250), IN Tordevik_news INT, IN News_section INT,
    IN UsuarioAlta VARCHAR(50), IN Slug VARCHAR(300), IN ImagenEsVertical BOOL, IN ImagenPosY VARCHAR(20), OUT RetParam INT)
BEGIN
    INSERT INTO publications_novedad (AreasPracticas, Profesionales, date, detail_en, detail_es, featured, header_en, header_es,
        imagen, kind_id, title_en, title_es, tordevik_news, news_section, slug, ImagenEsVertical, ImagenPosY, Activo, Visible,
        FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Profesionales, Date, Detail_en, Detail_es, IFNULL(Featured, 0), Header_en, Header_es,
        Imagen, KindID, Title_en, Title_es, IFNULL(Tordevik_news, 0), IFNULL(News_section, 0), Slug, ImagenEsVertical, ImagenPosY, 1, 1,
        NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

-- Importación: corre dentro de la transacción de NovedadDAL.InsertNovedades; los errores de datos se
-- informan con MYSQL_ERRNO 101 (ImportarController muestra su texto) y revierten toda la importación.
DROP PROCEDURE IF EXISTS SP_Backend_Novedades_Import_Insert //
CREATE PROCEDURE SP_Backend_Novedades_Import_Insert(IN AreasPracticas VARCHAR(500), IN Profesionales VARCHAR(500), IN Date DATETIME,
    IN Detail_en LONGTEXT, IN Detail_es LONGTEXT, IN Featured INT, IN Header_en TEXT, IN Header_es TEXT, IN Imagen VARCHAR(100),
    IN KindID INT, IN Title_en VARCHAR(250), IN Title_es VARCHAR(250), IN Tordevik_news INT, IN News_section INT,
    IN UsuarioAlta VARCHAR(50), IN Slug VARCHAR(300), IN ImagenPosY VARCHAR(20), IN EsVertical BOOL, OUT RetParam INT)
BEGIN
    DECLARE msg VARCHAR(500);
    IF Title_es IS NULL OR TRIM(Title_es) = '' THEN
        SIGNAL SQLSTATE '45000' SET MYSQL_ERRNO = 101, MESSAGE_TEXT = 'Hay una novedad sin Título (es).';
    END IF;
    IF NOT EXISTS (SELECT 1 FROM publications_novedadkind k WHERE k.id = KindID) THEN
        SET msg = CONCAT('El tipo ', IFNULL(KindID, '(vacío)'), ' de la novedad "', Title_es, '" no existe.');
        SIGNAL SQLSTATE '45000' SET MYSQL_ERRNO = 101, MESSAGE_TEXT = msg;
    END IF;
    INSERT INTO publications_novedad (AreasPracticas, Profesionales, date, detail_en, detail_es, featured, header_en, header_es,
        imagen, kind_id, title_en, title_es, tordevik_news, news_section, slug, ImagenEsVertical, ImagenPosY, Activo, Visible,
        FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Profesionales, DATE(Date), Detail_en, Detail_es, IFNULL(Featured, 0), Header_en, Header_es,
        Imagen, KindID, Title_en, Title_es, IFNULL(Tordevik_news, 0), IFNULL(News_section, 0), Slug, EsVertical, ImagenPosY, 1, 1,
        NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_Update //
CREATE PROCEDURE SP_Backend_Novedad_Update(IN NovedadID INT, IN AreasPracticas VARCHAR(500), IN Profesionales VARCHAR(500), IN Date DATE,
    IN Detail_en LONGTEXT, IN Detail_es LONGTEXT, IN Featured INT, IN Header_en TEXT, IN Header_es TEXT, IN Imagen VARCHAR(100),
    IN KindID INT, IN Title_en VARCHAR(250), IN Title_es VARCHAR(250), IN Tordevik_news INT, IN News_section INT,
    IN UsuarioEdicion VARCHAR(50), IN ImagenPosY VARCHAR(20), IN Slug VARCHAR(300), IN ImagenEsVertical BOOL)
BEGIN
    UPDATE publications_novedad n SET n.AreasPracticas = AreasPracticas, n.Profesionales = Profesionales, n.date = Date,
        n.detail_en = Detail_en, n.detail_es = Detail_es, n.featured = IFNULL(Featured, 0), n.header_en = Header_en,
        n.header_es = Header_es, n.imagen = Imagen, n.kind_id = KindID, n.title_en = Title_en, n.title_es = Title_es,
        n.tordevik_news = IFNULL(Tordevik_news, 0), n.news_section = IFNULL(News_section, 0), n.ImagenPosY = ImagenPosY,
        n.slug = Slug, n.ImagenEsVertical = ImagenEsVertical, n.UsuarioEdicion = UsuarioEdicion, n.FechaEdicion = NOW()
    WHERE n.id = NovedadID AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_Imagen_Normalizar //
CREATE PROCEDURE SP_Backend_Novedad_Imagen_Normalizar(IN NovedadID INT, IN Imagen VARCHAR(100))
BEGIN
    UPDATE publications_novedad n SET n.imagen = Imagen WHERE n.id = NovedadID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_DeleteByID //
CREATE PROCEDURE SP_Backend_Novedad_DeleteByID(IN NovedadID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE publications_novedad n SET n.Activo = 0, n.UsuarioEdicion = UsuarioEdicion, n.FechaEdicion = NOW()
    WHERE n.id = NovedadID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_Visible_Update //
CREATE PROCEDURE SP_Backend_Novedad_Visible_Update(IN NovedadID INT, IN Visible BOOL)
BEGIN
    UPDATE publications_novedad n SET n.Visible = Visible WHERE n.id = NovedadID AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_ComboTipos_Get //
CREATE PROCEDURE SP_Backend_Novedad_ComboTipos_Get()
BEGIN
    SELECT k.id AS Id, k.Descripcion FROM publications_novedadkind k ORDER BY k.Descripcion;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Novedad_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_Novedad_ExportacionCompleta_Get(IN AreasPracticas TEXT, IN Profesionales TEXT, IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT n.id AS Id, k.Descripcion AS Tipo, DATE_FORMAT(n.date, '%Y-%m-%d') AS Fecha, n.title_es AS `Título (es)`,
        n.title_en AS `Título (en)`,
        (SELECT GROUP_CONCAT(a.name_es SEPARATOR ', ') FROM profesionals_practicearea a WHERE FIND_IN_SET(a.id, n.AreasPracticas)) AS `Áreas de práctica`,
        (SELECT GROUP_CONCAT(CONCAT(p.first_name, ' ', p.last_name) SEPARATOR ', ') FROM profesionals_profesional p WHERE FIND_IN_SET(p.id, n.Profesionales)) AS Profesionales,
        n.featured AS Destacada, n.Visible, n.imagen AS Imagen, n.slug AS Slug
    FROM publications_novedad n LEFT JOIN publications_novedadkind k ON k.id = n.kind_id
    WHERE n.Activo = 1
        AND FN_Backend_Novedad_Coincide(n.AreasPracticas, AreasPracticas, ',') = 1
        AND FN_Backend_Novedad_Coincide(n.Profesionales, Profesionales, ',') = 1
        AND (FechaDesde IS NULL OR n.date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR n.date <= DATE(FechaHasta))
    ORDER BY n.date DESC, n.id DESC;
END //

-- ---------------------------------------------------------------- Novedades personalizadas

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizadas_Get //
CREATE PROCEDURE SP_Backend_NovedadPersonalizadas_Get(IN AreaPractica TEXT, IN Autor TEXT, IN FechaDesde DATETIME, IN FechaHasta DATETIME, IN Texto TEXT)
BEGIN
    SELECT n.id, DATE_FORMAT(n.date, '%Y-%m-%d') AS date, n.title_es, n.title_en, n.header_es, n.header_en, n.link_es, n.link_en,
        n.slug, n.meta_title_es, n.meta_title_en, n.meta_description_es, n.meta_description_en, n.picture, n.picture_description,
        n.colorFuente, n.Autores, n.AreasPracticas, n.Activo, n.visible, n.FechaAlta, n.FechaEdicion, n.UsuarioAlta, n.UsuarioEdicion
    FROM publications_novedadpersonalizada n
    WHERE n.Activo = 1
        AND FN_Backend_Novedad_Coincide(n.AreasPracticas, AreaPractica, ',') = 1
        AND FN_Backend_Novedad_Coincide(n.Autores, Autor, ',') = 1
        AND FN_Backend_Novedad_Coincide(CONCAT_WS(' ', n.title_es, n.title_en, n.header_es, n.header_en), Texto, '|') = 1
        AND (FechaDesde IS NULL OR n.date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR n.date <= DATE(FechaHasta))
    ORDER BY n.date DESC, n.id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_GetByID //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_GetByID(IN NovedadPersonalizadaID INT)
BEGIN
    SELECT n.id, DATE_FORMAT(n.date, '%Y-%m-%d') AS date, n.title_es, n.title_en, n.header_es, n.header_en, n.link_es, n.link_en,
        n.slug, n.meta_title_es, n.meta_title_en, n.meta_description_es, n.meta_description_en, n.picture, n.picture_description,
        n.colorFuente, n.Autores, n.AreasPracticas, n.Activo, n.visible, n.FechaAlta, n.FechaEdicion, n.UsuarioAlta, n.UsuarioEdicion
    FROM publications_novedadpersonalizada n
    WHERE n.id = NovedadPersonalizadaID AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_Insert //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_Insert(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500), IN Header_en TEXT,
    IN Header_es TEXT, IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(254),
    IN Meta_Title_es VARCHAR(254), IN Link_en VARCHAR(255), IN Link_es VARCHAR(255), IN Picture VARCHAR(254),
    IN Picture_Description VARCHAR(50), IN Pub_Date DATE, IN Slug VARCHAR(300), IN ColorFuente VARCHAR(50),
    IN Title_en VARCHAR(254), IN Title_es VARCHAR(254), IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO publications_novedadpersonalizada (AreasPracticas, Autores, header_en, header_es, meta_description_en,
        meta_description_es, meta_title_en, meta_title_es, link_en, link_es, picture, picture_description, date, slug,
        colorFuente, title_en, title_es, Activo, visible, FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Autores, Header_en, Header_es, Meta_Description_en, Meta_Description_es, Meta_Title_en,
        Meta_Title_es, Link_en, Link_es, Picture, Picture_Description, Pub_Date, Slug, ColorFuente, Title_en, Title_es, 1, 1,
        NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_Update //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_Update(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500), IN Header_en TEXT,
    IN Header_es TEXT, IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(254),
    IN Meta_Title_es VARCHAR(254), IN Link_en VARCHAR(255), IN Link_es VARCHAR(255), IN Picture VARCHAR(254),
    IN Picture_Description VARCHAR(50), IN Pub_Date DATE, IN Slug VARCHAR(300), IN Title_en VARCHAR(254),
    IN Title_es VARCHAR(254), IN ColorFuente VARCHAR(50), IN UsuarioEdicion VARCHAR(50), IN NovedadPersonalizadaID INT)
BEGIN
    UPDATE publications_novedadpersonalizada n SET n.AreasPracticas = AreasPracticas, n.Autores = Autores,
        n.header_en = Header_en, n.header_es = Header_es, n.meta_description_en = Meta_Description_en,
        n.meta_description_es = Meta_Description_es, n.meta_title_en = Meta_Title_en, n.meta_title_es = Meta_Title_es,
        n.link_en = Link_en, n.link_es = Link_es, n.picture = Picture, n.picture_description = Picture_Description,
        n.date = Pub_Date, n.slug = Slug, n.title_en = Title_en, n.title_es = Title_es, n.colorFuente = ColorFuente,
        n.UsuarioEdicion = UsuarioEdicion, n.FechaEdicion = NOW()
    WHERE n.id = NovedadPersonalizadaID AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_Picture_Normalizar //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_Picture_Normalizar(IN NovedadPersonalizadaID INT, IN Picture VARCHAR(254))
BEGIN
    UPDATE publications_novedadpersonalizada n SET n.picture = Picture WHERE n.id = NovedadPersonalizadaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_DeleteByID //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_DeleteByID(IN NovedadPersonalizadaID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE publications_novedadpersonalizada n SET n.Activo = 0, n.UsuarioEdicion = UsuarioEdicion, n.FechaEdicion = NOW()
    WHERE n.id = NovedadPersonalizadaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_Habilitar //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_Habilitar(IN NovedadPersonalizadaID INT, IN Habilitado INT)
BEGIN
    UPDATE publications_novedadpersonalizada n SET n.visible = Habilitado WHERE n.id = NovedadPersonalizadaID AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_NovedadPersonalizada_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_NovedadPersonalizada_ExportacionCompleta_Get(IN AreaPractica TEXT, IN Autor TEXT, IN FechaDesde DATETIME, IN FechaHasta DATETIME, IN Texto TEXT)
BEGIN
    SELECT n.id AS Id, DATE_FORMAT(n.date, '%Y-%m-%d') AS Fecha, n.title_es AS `Título (es)`, n.title_en AS `Título (en)`,
        (SELECT GROUP_CONCAT(CONCAT(p.first_name, ' ', p.last_name) SEPARATOR ', ') FROM profesionals_profesional p WHERE FIND_IN_SET(p.id, n.Autores)) AS Autores,
        (SELECT GROUP_CONCAT(a.name_es SEPARATOR ', ') FROM profesionals_practicearea a WHERE FIND_IN_SET(a.id, n.AreasPracticas)) AS `Áreas de práctica`,
        n.link_es AS `Link (es)`, n.link_en AS `Link (en)`, n.colorFuente AS `Color`, n.picture AS Imagen, n.visible AS Visible, n.slug AS Slug
    FROM publications_novedadpersonalizada n
    WHERE n.Activo = 1
        AND FN_Backend_Novedad_Coincide(n.AreasPracticas, AreaPractica, ',') = 1
        AND FN_Backend_Novedad_Coincide(n.Autores, Autor, ',') = 1
        AND FN_Backend_Novedad_Coincide(CONCAT_WS(' ', n.title_es, n.title_en, n.header_es, n.header_en), Texto, '|') = 1
        AND (FechaDesde IS NULL OR n.date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR n.date <= DATE(FechaHasta))
    ORDER BY n.date DESC, n.id DESC;
END //

-- ---------------------------------------------------------------- Publicaciones externas

-- Limit = 1 (el controlador lo pone cuando no hay filtros): solo las 100 más recientes.
DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_Get //
CREATE PROCEDURE SP_Backend_PublicacionExterna_Get(IN AreaPractica TEXT, IN Autor TEXT, IN FechaDesde DATETIME, IN FechaHasta DATETIME,
    IN Texto TEXT, IN `Limit` INT)
BEGIN
    DECLARE filas INT DEFAULT IF(IFNULL(`Limit`, 0) = 1, 100, 2147483647);
    SELECT p.id, p.visible, DATE_FORMAT(p.pub_date, '%Y-%m-%d') AS pub_date, p.kind, p.title_es, p.title_en, p.header_es, p.header_en,
        p.content_es, p.content_en, p.Autores, p.AreasPracticas, p.Activo, p.FechaAlta, p.FechaEdicion, p.UsuarioAlta, p.UsuarioEdicion
    FROM publications_publicacionexterna p
    WHERE p.Activo = 1
        AND FN_Backend_Novedad_Coincide(p.AreasPracticas, AreaPractica, ',') = 1
        AND FN_Backend_Novedad_Coincide(p.Autores, Autor, ',') = 1
        AND FN_Backend_Novedad_Coincide(CONCAT_WS(' ', p.title_es, p.title_en, p.header_es, p.header_en), Texto, '|') = 1
        AND (FechaDesde IS NULL OR p.pub_date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR p.pub_date <= DATE(FechaHasta))
    ORDER BY p.pub_date DESC, p.id DESC
    LIMIT filas;
END //

DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_GetByID //
CREATE PROCEDURE SP_Backend_PublicacionExterna_GetByID(IN PublicacionExternaID INT)
BEGIN
    SELECT p.id, p.visible, DATE_FORMAT(p.pub_date, '%Y-%m-%d') AS pub_date, p.kind, p.title_es, p.title_en, p.header_es, p.header_en,
        p.content_es, p.content_en, p.Autores, p.AreasPracticas, p.Activo, p.FechaAlta, p.FechaEdicion, p.UsuarioAlta, p.UsuarioEdicion
    FROM publications_publicacionexterna p
    WHERE p.id = PublicacionExternaID AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_Insert //
CREATE PROCEDURE SP_Backend_PublicacionExterna_Insert(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500), IN Content_en LONGTEXT,
    IN Content_es LONGTEXT, IN Kind VARCHAR(50), IN Header_en TEXT, IN Header_es TEXT, IN Pub_Date DATE, IN Title_en VARCHAR(512),
    IN Title_es VARCHAR(512), IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO publications_publicacionexterna (AreasPracticas, Autores, content_en, content_es, kind, header_en, header_es,
        pub_date, title_en, title_es, Activo, visible, FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Autores, Content_en, Content_es, Kind, Header_en, Header_es, Pub_Date, Title_en, Title_es, 1, 1,
        NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

-- Importación: corre dentro de la transacción de PublicacionExternaDAL.InsertPublicacionesExternas; los errores
-- de datos se informan con MYSQL_ERRNO 101 (ImportarController muestra su texto) y revierten toda la importación.
DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_Import_Insert //
CREATE PROCEDURE SP_Backend_PublicacionExterna_Import_Insert(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500),
    IN Content_en LONGTEXT, IN Content_es LONGTEXT, IN Kind VARCHAR(50), IN Header_en TEXT, IN Header_es TEXT, IN Pub_Date DATETIME,
    IN Title_en VARCHAR(512), IN Title_es VARCHAR(512), IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    DECLARE msg VARCHAR(700);
    IF Title_es IS NULL OR TRIM(Title_es) = '' THEN
        SIGNAL SQLSTATE '45000' SET MYSQL_ERRNO = 101, MESSAGE_TEXT = 'Hay una publicación sin Título (es).';
    END IF;
    IF IFNULL(Kind, '') NOT IN ('book', 'marvalmedios', 'pubart') THEN
        SET msg = CONCAT('El tipo "', IFNULL(Kind, ''), '" de la publicación "', Title_es, '" no es válido (book, marvalmedios o pubart).');
        SIGNAL SQLSTATE '45000' SET MYSQL_ERRNO = 101, MESSAGE_TEXT = msg;
    END IF;
    INSERT INTO publications_publicacionexterna (AreasPracticas, Autores, content_en, content_es, kind, header_en, header_es,
        pub_date, title_en, title_es, Activo, visible, FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Autores, Content_en, Content_es, Kind, Header_en, Header_es, DATE(Pub_Date), Title_en, Title_es, 1, 1,
        NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_Update //
CREATE PROCEDURE SP_Backend_PublicacionExterna_Update(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500), IN Content_en LONGTEXT,
    IN Content_es LONGTEXT, IN Kind VARCHAR(50), IN Header_en TEXT, IN Header_es TEXT, IN Pub_Date DATE, IN Title_en VARCHAR(512),
    IN Title_es VARCHAR(512), IN UsuarioEdicion VARCHAR(50), IN PublicacionExternaID INT)
BEGIN
    UPDATE publications_publicacionexterna p SET p.AreasPracticas = AreasPracticas, p.Autores = Autores, p.content_en = Content_en,
        p.content_es = Content_es, p.kind = Kind, p.header_en = Header_en, p.header_es = Header_es, p.pub_date = Pub_Date,
        p.title_en = Title_en, p.title_es = Title_es, p.UsuarioEdicion = UsuarioEdicion, p.FechaEdicion = NOW()
    WHERE p.id = PublicacionExternaID AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_DeleteByID //
CREATE PROCEDURE SP_Backend_PublicacionExterna_DeleteByID(IN PublicacionExternaID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE publications_publicacionexterna p SET p.Activo = 0, p.UsuarioEdicion = UsuarioEdicion, p.FechaEdicion = NOW()
    WHERE p.id = PublicacionExternaID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_Habilitar //
CREATE PROCEDURE SP_Backend_PublicacionExterna_Habilitar(IN PublicacionExternaID INT, IN Habilitado INT)
BEGIN
    UPDATE publications_publicacionexterna p SET p.visible = Habilitado WHERE p.id = PublicacionExternaID AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_PublicacionExterna_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_PublicacionExterna_ExportacionCompleta_Get(IN AreaPractica TEXT, IN Autor TEXT, IN FechaDesde DATETIME,
    IN FechaHasta DATETIME, IN Texto TEXT)
BEGIN
    SELECT p.id AS Id, DATE_FORMAT(p.pub_date, '%Y-%m-%d') AS Fecha, p.kind AS Tipo, p.title_es AS `Título (es)`, p.title_en AS `Título (en)`,
        (SELECT GROUP_CONCAT(CONCAT(r.first_name, ' ', r.last_name) SEPARATOR ', ') FROM profesionals_profesional r WHERE FIND_IN_SET(r.id, p.Autores)) AS Autores,
        (SELECT GROUP_CONCAT(a.name_es SEPARATOR ', ') FROM profesionals_practicearea a WHERE FIND_IN_SET(a.id, p.AreasPracticas)) AS `Áreas de práctica`,
        p.header_es AS `Copete (es)`, p.header_en AS `Copete (en)`, p.visible AS Visible
    FROM publications_publicacionexterna p
    WHERE p.Activo = 1
        AND FN_Backend_Novedad_Coincide(p.AreasPracticas, AreaPractica, ',') = 1
        AND FN_Backend_Novedad_Coincide(p.Autores, Autor, ',') = 1
        AND FN_Backend_Novedad_Coincide(CONCAT_WS(' ', p.title_es, p.title_en, p.header_es, p.header_en), Texto, '|') = 1
        AND (FechaDesde IS NULL OR p.pub_date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR p.pub_date <= DATE(FechaHasta))
    ORDER BY p.pub_date DESC, p.id DESC;
END //

DELIMITER ;
