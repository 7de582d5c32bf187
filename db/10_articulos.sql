-- Artículos y etiquetas (ArticuloDAL), SP_Backend_Insights_Normalizar (InsightsDAL) y el combo de autores.
-- Autores, AreasPracticas y Tags se guardan como texto: ids separados por comas, como los envían las vistas.
CREATE TABLE IF NOT EXISTS publications_article (
    id INT AUTO_INCREMENT PRIMARY KEY,
    visible INT NULL DEFAULT 1,
    featured INT NOT NULL DEFAULT 0,
    priorizar INT NOT NULL DEFAULT 0,
    title_es VARCHAR(254) NULL, title_en VARCHAR(254) NULL,
    header_es TEXT NULL, header_en TEXT NULL,
    content_es MEDIUMTEXT NULL, content_en MEDIUMTEXT NULL,
    slug VARCHAR(300) NULL,
    meta_title_es VARCHAR(254) NULL, meta_description_es TEXT NULL,
    meta_title_en VARCHAR(254) NULL, meta_description_en TEXT NULL,
    pub_date DATE NULL,
    picture VARCHAR(254) NULL, picture_description VARCHAR(100) NULL,
    Activo BIT NOT NULL DEFAULT 1,
    ImagenPosY VARCHAR(20) NULL,
    Autores VARCHAR(1000) NULL, AreasPracticas VARCHAR(1000) NULL, Tags VARCHAR(1000) NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS publications_tag (
    id INT AUTO_INCREMENT PRIMARY KEY,
    tag_es VARCHAR(100) NULL,
    tag_en VARCHAR(100) NULL
);

DELIMITER //

-- Búsqueda común a la grilla y a la exportación. Texto llega con los términos separados por '|' (basta uno);
-- Autor y AreaPractica, ids separados por comas (basta uno).
DROP FUNCTION IF EXISTS FN_Backend_Articulo_Coincide //
CREATE FUNCTION FN_Backend_Articulo_Coincide(idArticulo INT, AreaPractica VARCHAR(1000), Autor VARCHAR(1000),
    FechaDesde DATETIME, FechaHasta DATETIME, Texto VARCHAR(1000)) RETURNS INT READS SQL DATA
BEGIN
    DECLARE t VARCHAR(2000) DEFAULT TRIM(BOTH '|' FROM REGEXP_REPLACE(IFNULL(Texto, ''), '\\|+', '|'));
    DECLARE au VARCHAR(1000) DEFAULT TRIM(BOTH ',' FROM REGEXP_REPLACE(IFNULL(Autor, ''), '[^0-9,]', ''));
    DECLARE ar VARCHAR(1000) DEFAULT TRIM(BOTH ',' FROM REGEXP_REPLACE(IFNULL(AreaPractica, ''), '[^0-9,]', ''));
    RETURN EXISTS (SELECT 1 FROM publications_article a WHERE a.id = idArticulo
        AND (au = '' OR CONCAT(',', REPLACE(IFNULL(a.Autores, ''), ' ', ''), ',') REGEXP CONCAT(',(', REPLACE(au, ',', '|'), '),'))
        AND (ar = '' OR CONCAT(',', REPLACE(IFNULL(a.AreasPracticas, ''), ' ', ''), ',') REGEXP CONCAT(',(', REPLACE(ar, ',', '|'), '),'))
        AND (FechaDesde IS NULL OR a.pub_date >= DATE(FechaDesde))
        AND (FechaHasta IS NULL OR a.pub_date <= DATE(FechaHasta))
        AND (t = '' OR CONCAT_WS(' ', a.title_es, a.title_en, a.header_es, a.header_en, a.content_es, a.content_en)
            REGEXP REGEXP_REPLACE(t, '[][.*+?^$(){}\\\\]', '\\\\\\0')));
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulos_Get //
CREATE PROCEDURE SP_Backend_Articulos_Get(IN AreaPractica VARCHAR(1000), IN Autor VARCHAR(1000), IN FechaDesde DATETIME,
    IN FechaHasta DATETIME, IN Texto VARCHAR(1000), IN `Limit` INT)
BEGIN
    -- Sin filtros el controlador manda Limit = 1: sólo los 100 más recientes.
    DECLARE n INT DEFAULT IF(`Limit` IS NULL, 2147483647, 100);
    SELECT a.id, a.visible, a.featured, a.priorizar, a.title_es, a.title_en, a.slug,
        DATE_FORMAT(a.pub_date, '%Y-%m-%d') AS pub_date, a.picture, a.ImagenPosY, a.Activo,
        (SELECT GROUP_CONCAT(CONCAT(p.first_name, ' ', p.last_name) SEPARATOR ', ') FROM profesionals_profesional p
         WHERE FIND_IN_SET(p.id, REPLACE(a.Autores, ' ', '')) > 0) AS Autores,
        a.AreasPracticas, a.Tags, a.FechaAlta, a.FechaEdicion, a.UsuarioAlta, a.UsuarioEdicion
    FROM publications_article a
    WHERE a.Activo = 1 AND FN_Backend_Articulo_Coincide(a.id, AreaPractica, Autor, FechaDesde, FechaHasta, Texto) = 1
    ORDER BY a.pub_date DESC, a.id DESC
    LIMIT n;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_Articulo_ExportacionCompleta_Get(IN AreaPractica VARCHAR(1000), IN Autor VARCHAR(1000),
    IN FechaDesde DATETIME, IN FechaHasta DATETIME, IN Texto VARCHAR(1000))
BEGIN
    -- El controlador pasa a texto las columnas 1 y 4 (HTML) y antepone WEB_ARTICULOS a la 7.
    SELECT a.id AS Id, a.title_es AS Titulo, DATE_FORMAT(a.pub_date, '%Y-%m-%d') AS Fecha,
        (SELECT GROUP_CONCAT(CONCAT(p.first_name, ' ', p.last_name) SEPARATOR ', ') FROM profesionals_profesional p
         WHERE FIND_IN_SET(p.id, REPLACE(a.Autores, ' ', '')) > 0) AS Autores,
        a.header_es AS Copete,
        (SELECT GROUP_CONCAT(ap.name_es SEPARATOR ', ') FROM profesionals_practicearea ap
         WHERE FIND_IN_SET(ap.id, REPLACE(a.AreasPracticas, ' ', '')) > 0) AS AreasPracticas,
        (SELECT GROUP_CONCAT(t.tag_es SEPARATOR ', ') FROM publications_tag t
         WHERE FIND_IN_SET(t.id, REPLACE(a.Tags, ' ', '')) > 0) AS Tags,
        a.slug AS Url, a.visible AS Visible, a.featured AS Destacado, a.priorizar AS Priorizado
    FROM publications_article a
    WHERE a.Activo = 1 AND FN_Backend_Articulo_Coincide(a.id, AreaPractica, Autor, FechaDesde, FechaHasta, Texto) = 1
    ORDER BY a.pub_date DESC, a.id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_GetByID //
CREATE PROCEDURE SP_Backend_Articulo_GetByID(IN ArticuloID INT)
BEGIN
    SELECT a.id, a.visible, a.featured, a.priorizar, a.title_es, a.title_en, a.header_es, a.header_en, a.content_es,
        a.content_en, a.slug, a.meta_title_es, a.meta_description_es, a.meta_title_en, a.meta_description_en,
        DATE_FORMAT(a.pub_date, '%Y-%m-%d') AS pub_date, a.picture, a.picture_description, a.Activo, a.ImagenPosY,
        a.Autores, a.AreasPracticas, a.Tags, a.FechaAlta, a.FechaEdicion, a.UsuarioAlta, a.UsuarioEdicion
    FROM publications_article a WHERE a.id = ArticuloID AND a.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_Insert //
CREATE PROCEDURE SP_Backend_Articulo_Insert(IN AreasPracticas VARCHAR(1000), IN Autores VARCHAR(1000), IN Tags VARCHAR(1000),
    IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT, IN Featured INT, IN Priorizar INT, IN Header_en TEXT, IN Header_es TEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(254), IN Meta_Title_es VARCHAR(254),
    IN Picture VARCHAR(254), IN Picture_Description VARCHAR(100), IN Pub_Date DATE, IN Slug VARCHAR(300),
    IN Title_en VARCHAR(254), IN Title_es VARCHAR(254), IN ImagenPosY VARCHAR(20), IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO publications_article (AreasPracticas, Autores, Tags, content_en, content_es, featured, priorizar, header_en,
        header_es, meta_description_en, meta_description_es, meta_title_en, meta_title_es, picture, picture_description,
        pub_date, slug, title_en, title_es, ImagenPosY, visible, Activo, FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Autores, Tags, Content_en, Content_es, IFNULL(Featured, 0), IFNULL(Priorizar, 0), Header_en,
        Header_es, Meta_Description_en, Meta_Description_es, Meta_Title_en, Meta_Title_es, Picture, Picture_Description,
        Pub_Date, Slug, Title_en, Title_es, ImagenPosY, 1, 1, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_Update //
CREATE PROCEDURE SP_Backend_Articulo_Update(IN AreasPracticas VARCHAR(1000), IN Autores VARCHAR(1000), IN Tags VARCHAR(1000),
    IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT, IN Featured INT, IN Priorizar INT, IN Header_en TEXT, IN Header_es TEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(254), IN Meta_Title_es VARCHAR(254),
    IN Picture VARCHAR(254), IN Picture_Description VARCHAR(100), IN Pub_Date DATE, IN Slug VARCHAR(300),
    IN Title_en VARCHAR(254), IN Title_es VARCHAR(254), IN UsuarioEdicion VARCHAR(50), IN ImagenPosY VARCHAR(20), IN ArticuloID INT)
BEGIN
    UPDATE publications_article a SET a.AreasPracticas = AreasPracticas, a.Autores = Autores, a.Tags = Tags,
        a.content_en = Content_en, a.content_es = Content_es, a.featured = IFNULL(Featured, 0), a.priorizar = IFNULL(Priorizar, 0),
        a.header_en = Header_en, a.header_es = Header_es, a.meta_description_en = Meta_Description_en,
        a.meta_description_es = Meta_Description_es, a.meta_title_en = Meta_Title_en, a.meta_title_es = Meta_Title_es,
        a.picture = Picture, a.picture_description = Picture_Description, a.pub_date = Pub_Date, a.slug = Slug,
        a.title_en = Title_en, a.title_es = Title_es, a.ImagenPosY = ImagenPosY,
        a.UsuarioEdicion = UsuarioEdicion, a.FechaEdicion = NOW()
    WHERE a.id = ArticuloID AND a.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_Picture_Normalizar //
CREATE PROCEDURE SP_Backend_Articulo_Picture_Normalizar(IN ArticuloID INT, IN Picture VARCHAR(254))
BEGIN
    UPDATE publications_article a SET a.picture = Picture WHERE a.id = ArticuloID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_DeleteByID //
CREATE PROCEDURE SP_Backend_Articulo_DeleteByID(IN ArticuloID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE publications_article a SET a.Activo = 0, a.UsuarioEdicion = UsuarioEdicion, a.FechaEdicion = NOW()
    WHERE a.id = ArticuloID AND a.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_Habilitar //
CREATE PROCEDURE SP_Backend_Articulo_Habilitar(IN ArticuloID INT, IN Habilitado INT)
BEGIN
    UPDATE publications_article a SET a.visible = Habilitado WHERE a.id = ArticuloID AND a.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Tags_Get //
CREATE PROCEDURE SP_Backend_Tags_Get()
BEGIN
    SELECT t.id AS Id, CONCAT_WS(' / ', t.tag_es, t.tag_en) AS Descripcion FROM publications_tag t ORDER BY t.tag_es;
END //

-- 1 = el par puede darse de alta (ningún tag tiene ya ese nombre en español ni en inglés).
DROP PROCEDURE IF EXISTS SP_Backend_Tags_Validar //
CREATE PROCEDURE SP_Backend_Tags_Validar(IN tag_es VARCHAR(100), IN tag_en VARCHAR(100))
BEGIN
    SELECT NOT EXISTS (SELECT 1 FROM publications_tag t WHERE t.tag_es = TRIM(tag_es) OR t.tag_en = TRIM(tag_en));
END //

DROP PROCEDURE IF EXISTS SP_Backend_Articulo_InsertTag //
CREATE PROCEDURE SP_Backend_Articulo_InsertTag(IN tag_es VARCHAR(100), IN tag_en VARCHAR(100))
BEGIN
    INSERT INTO publications_tag (tag_es, tag_en) VALUES (TRIM(tag_es), TRIM(tag_en));
END //

-- Da de alta los nombres (separados por comas) que no existan y devuelve los ids de todos, separados por comas.
DROP PROCEDURE IF EXISTS SP_Backend_Articulo_InsertTags //
CREATE PROCEDURE SP_Backend_Articulo_InsertTags(IN tagsNuevos VARCHAR(2000))
BEGIN
    DECLARE resto VARCHAR(2000) DEFAULT IFNULL(tagsNuevos, '');
    DECLARE nombre VARCHAR(100);
    DECLARE ids VARCHAR(2000) DEFAULT NULL;
    WHILE resto <> '' DO
        SET nombre = TRIM(SUBSTRING_INDEX(resto, ',', 1));
        SET resto = IF(LOCATE(',', resto) > 0, SUBSTRING(resto, LOCATE(',', resto) + 1), '');
        IF nombre <> '' THEN
            IF NOT EXISTS (SELECT 1 FROM publications_tag t WHERE t.tag_es = nombre) THEN
                INSERT INTO publications_tag (tag_es, tag_en) VALUES (nombre, nombre);
            END IF;
            SET ids = CONCAT_WS(',', ids, (SELECT MIN(t.id) FROM publications_tag t WHERE t.tag_es = nombre));
        END IF;
    END WHILE;
    SELECT ids;
END //

-- Al priorizar una publicación se quita la prioridad a las demás de su tipo (Id es NULL en un alta).
DROP PROCEDURE IF EXISTS SP_Backend_Insights_Normalizar //
CREATE PROCEDURE SP_Backend_Insights_Normalizar(IN Id INT, IN Tipo VARCHAR(20))
BEGIN
    IF Tipo = 'Articulo' THEN
        UPDATE publications_article a SET a.priorizar = 0 WHERE a.priorizar = 1 AND (Id IS NULL OR a.id <> Id);
    ELSEIF Tipo = 'CaseStudy' THEN
        UPDATE CasosDeEstudio c SET c.Priorizar = 0 WHERE c.Priorizar = 1 AND (Id IS NULL OR c.id <> Id);
    ELSEIF Tipo = 'Landing' THEN
        UPDATE landinpages l SET l.Priorizar = 0 WHERE l.Priorizar = 1 AND (Id IS NULL OR l.id <> Id);
    END IF;
END //

DELIMITER ;
