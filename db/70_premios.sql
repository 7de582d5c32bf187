-- Premios (PremioDAL: Insert<T>/Update<T> pasan las propiedades de PremioAltaDTO por nombre) y rankings o
-- reconocimientos (RankingDAL). Areas: ids de profesionals_practicearea separados por ','. Los filtros de fecha
-- de la búsqueda se comparan por año (la búsqueda ofrece años).
CREATE TABLE IF NOT EXISTS website_ranking (
    id INT AUTO_INCREMENT PRIMARY KEY,
    title_es VARCHAR(100) NULL, subtitle_es VARCHAR(100) NULL, description_es TEXT NULL,
    year INT NOT NULL DEFAULT 0,
    `order` INT NOT NULL DEFAULT 0,
    title_en VARCHAR(100) NULL, subtitle_en VARCHAR(100) NULL, description_en TEXT NULL,
    image VARCHAR(100) NULL,
    slug VARCHAR(150) NULL,
    areas VARCHAR(500) NULL,
    Diversidad BIT NOT NULL DEFAULT 0,
    Visible INT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS website_premio (
    id INT AUTO_INCREMENT PRIMARY KEY,
    title_es VARCHAR(100) NULL, title_en VARCHAR(100) NULL,
    description_es TEXT NULL, description_en TEXT NULL,
    year INT NOT NULL DEFAULT 0,
    `order` INT NOT NULL DEFAULT 0,
    image VARCHAR(100) NULL,
    slug VARCHAR(150) NULL,
    areas VARCHAR(500) NULL,
    Diversidad BIT NOT NULL DEFAULT 0,
    Visible INT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

DELIMITER //

-- Rankings ------------------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_Get //
CREATE PROCEDURE SP_Backend_Rankings_Get(IN areas VARCHAR(500), IN fechaDesde DATETIME, IN fechaHasta DATETIME, IN Diversidad BIT)
BEGIN
    SELECT r.id AS Id, r.`order` AS `Order`, r.title_es AS Title, r.year AS Year,
        (SELECT GROUP_CONCAT(a.name_es ORDER BY a.name_es SEPARATOR ', ') FROM profesionals_practicearea a
         WHERE FIND_IN_SET(a.id, r.areas)) AS Areas, r.Visible
    FROM website_ranking r
    WHERE r.Activo = 1
      AND (areas IS NULL OR areas = '' OR FIND_IN_SET(areas, r.areas))
      AND (fechaDesde IS NULL OR r.year >= YEAR(fechaDesde))
      AND (fechaHasta IS NULL OR r.year <= YEAR(fechaHasta))
      AND (Diversidad IS NULL OR r.Diversidad = Diversidad)
    ORDER BY r.year DESC, r.`order`, r.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_Rankings_ExportacionCompleta_Get(IN Areas VARCHAR(500), IN FechaDesde DATETIME,
    IN FechaHasta DATETIME, IN Diversidad BIT)
BEGIN
    SELECT r.id AS Id, r.year AS `Año`, r.`order` AS Orden, r.title_es AS `Título (es)`, r.title_en AS `Título (en)`,
        r.description_es AS `Descripción (es)`, r.description_en AS `Descripción (en)`,
        (SELECT GROUP_CONCAT(a.name_es ORDER BY a.name_es SEPARATOR ', ') FROM profesionals_practicearea a
         WHERE FIND_IN_SET(a.id, r.areas)) AS `Áreas`,
        CAST(r.Diversidad AS INT) AS Diversidad, r.Visible, r.image AS Imagen, r.slug AS Slug
    FROM website_ranking r
    WHERE r.Activo = 1
      AND (Areas IS NULL OR Areas = '' OR FIND_IN_SET(Areas, r.areas))
      AND (FechaDesde IS NULL OR r.year >= YEAR(FechaDesde))
      AND (FechaHasta IS NULL OR r.year <= YEAR(FechaHasta))
      AND (Diversidad IS NULL OR r.Diversidad = Diversidad)
    ORDER BY r.year DESC, r.`order`, r.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_SetVisible //
CREATE PROCEDURE SP_Backend_Rankings_SetVisible(IN id INT, IN state INT)
BEGIN
    UPDATE website_ranking r SET r.Visible = state WHERE r.id = id AND r.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_EliminarRankingById //
CREATE PROCEDURE SP_Backend_Rankings_EliminarRankingById(IN id INT, IN userID VARCHAR(50))
BEGIN
    UPDATE website_ranking r SET r.Activo = 0, r.UsuarioEdicion = userID, r.FechaEdicion = NOW()
    WHERE r.id = id AND r.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_GetAreas //
CREATE PROCEDURE SP_Backend_Rankings_GetAreas()
BEGIN
    SELECT a.id AS Id, a.name_es AS Descripcion FROM profesionals_practicearea a WHERE a.Activo = 1 ORDER BY a.name_es;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_GetFechas //
CREATE PROCEDURE SP_Backend_Rankings_GetFechas()
BEGIN
    SELECT DISTINCT r.year AS Id, CAST(r.year AS CHAR) AS Descripcion FROM website_ranking r
    WHERE r.Activo = 1 ORDER BY r.year DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_GetRankingById //
CREATE PROCEDURE SP_Backend_Rankings_GetRankingById(IN id INT)
BEGIN
    SELECT r.id AS Id, r.`order` AS `Order`, r.title_es AS Title, r.year AS Year, r.areas AS Areas, r.Visible,
        r.title_es AS Title_Es, r.title_en AS Title_En, r.description_es AS Description_Es,
        r.description_en AS Description_En, r.slug AS Slug, r.image AS Image, r.Diversidad
    FROM website_ranking r WHERE r.id = id AND r.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_InsertRanking //
CREATE PROCEDURE SP_Backend_Rankings_InsertRanking(IN title_es VARCHAR(100), IN title_en VARCHAR(100),
    IN description_es TEXT, IN description_en TEXT, IN year INT, IN `order` INT, IN userup VARCHAR(50),
    IN dateup DATETIME, IN areas VARCHAR(500), IN image VARCHAR(100), IN slug VARCHAR(150), IN Diversidad BIT,
    OUT RetParam INT)
BEGIN
    INSERT INTO website_ranking (title_es, title_en, description_es, description_en, year, `order`, UsuarioAlta,
        FechaAlta, areas, image, slug, Diversidad, Visible, Activo)
    VALUES (title_es, title_en, description_es, description_en, year, `order`, userup, dateup, areas, image, slug,
        Diversidad, 1, 1);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Rankings_UpdateRanking //
CREATE PROCEDURE SP_Backend_Rankings_UpdateRanking(IN id INT, IN title_es VARCHAR(100), IN title_en VARCHAR(100),
    IN description_es TEXT, IN description_en TEXT, IN year INT, IN `order` INT, IN userEdition VARCHAR(50),
    IN dateEdition DATETIME, IN areas VARCHAR(500), IN image VARCHAR(100), IN slug VARCHAR(150), IN Diversidad BIT)
BEGIN
    UPDATE website_ranking r SET r.title_es = title_es, r.title_en = title_en, r.description_es = description_es,
        r.description_en = description_en, r.year = year, r.`order` = `order`, r.UsuarioEdicion = userEdition,
        r.FechaEdicion = dateEdition, r.areas = areas, r.image = image, r.slug = slug, r.Diversidad = Diversidad
    WHERE r.id = id AND r.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Ranking_UpdateNombreImagen //
CREATE PROCEDURE SP_Backend_Ranking_UpdateNombreImagen(IN id INT, IN newName VARCHAR(100))
BEGIN
    UPDATE website_ranking r SET r.image = newName WHERE r.id = id;
END //

-- Premios -------------------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS SP_Backend_Premios_Get //
CREATE PROCEDURE SP_Backend_Premios_Get(IN areas VARCHAR(500), IN fechaDesde DATETIME, IN fechaHasta DATETIME, IN diversidad BIT)
BEGIN
    SELECT p.id AS Id, p.`order` AS `Order`, p.title_es AS Title, p.year AS Year,
        (SELECT GROUP_CONCAT(a.name_es ORDER BY a.name_es SEPARATOR ', ') FROM profesionals_practicearea a
         WHERE FIND_IN_SET(a.id, p.areas)) AS Areas, p.Visible
    FROM website_premio p
    WHERE p.Activo = 1
      AND (areas IS NULL OR areas = '' OR FIND_IN_SET(areas, p.areas))
      AND (fechaDesde IS NULL OR p.year >= YEAR(fechaDesde))
      AND (fechaHasta IS NULL OR p.year <= YEAR(fechaHasta))
      AND (diversidad IS NULL OR p.Diversidad = diversidad)
    ORDER BY p.year DESC, p.`order`, p.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premios_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_Premios_ExportacionCompleta_Get(IN Areas VARCHAR(500), IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT p.id AS Id, p.year AS `Año`, p.`order` AS Orden, p.title_es AS `Título (es)`, p.title_en AS `Título (en)`,
        p.description_es AS `Descripción (es)`, p.description_en AS `Descripción (en)`,
        (SELECT GROUP_CONCAT(a.name_es ORDER BY a.name_es SEPARATOR ', ') FROM profesionals_practicearea a
         WHERE FIND_IN_SET(a.id, p.areas)) AS `Áreas`,
        CAST(p.Diversidad AS INT) AS Diversidad, p.Visible, p.image AS Imagen, p.slug AS Slug
    FROM website_premio p
    WHERE p.Activo = 1
      AND (Areas IS NULL OR Areas = '' OR FIND_IN_SET(Areas, p.areas))
      AND (FechaDesde IS NULL OR p.year >= YEAR(FechaDesde))
      AND (FechaHasta IS NULL OR p.year <= YEAR(FechaHasta))
    ORDER BY p.year DESC, p.`order`, p.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premios_EliminarPremioById //
CREATE PROCEDURE SP_Backend_Premios_EliminarPremioById(IN id INT, IN user VARCHAR(50))
BEGIN
    UPDATE website_premio p SET p.Activo = 0, p.UsuarioEdicion = user, p.FechaEdicion = NOW()
    WHERE p.id = id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premios_SetVisible //
CREATE PROCEDURE SP_Backend_Premios_SetVisible(IN id INT, IN state INT)
BEGIN
    UPDATE website_premio p SET p.Visible = state WHERE p.id = id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premio_GetAreas //
CREATE PROCEDURE SP_Backend_Premio_GetAreas()
BEGIN
    SELECT a.id AS Id, a.name_es AS Descripcion FROM profesionals_practicearea a WHERE a.Activo = 1 ORDER BY a.name_es;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premio_GetFechas //
CREATE PROCEDURE SP_Backend_Premio_GetFechas()
BEGIN
    SELECT DISTINCT p.year AS Id, CAST(p.year AS CHAR) AS Descripcion FROM website_premio p
    WHERE p.Activo = 1 ORDER BY p.year DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premio_GetPremioById //
CREATE PROCEDURE SP_Backend_Premio_GetPremioById(IN id INT)
BEGIN
    SELECT p.id AS Id, p.`order` AS `Order`, p.title_es AS Title, p.year AS Year, p.areas AS Areas, p.Visible,
        p.title_es AS Title_Es, p.title_en AS Title_En, p.description_es AS Description_Es,
        p.description_en AS Description_En, p.slug AS Slug, p.image AS Image, p.Diversidad
    FROM website_premio p WHERE p.id = id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premio_InsertPremio //
CREATE PROCEDURE SP_Backend_Premio_InsertPremio(IN Title_Es VARCHAR(100), IN Title_En VARCHAR(100),
    IN Description_Es TEXT, IN Description_En TEXT, IN Year INT, IN `Order` INT, IN Areas VARCHAR(500),
    IN Image VARCHAR(100), IN Slug VARCHAR(150), IN Diversidad BIT, IN UserUp VARCHAR(50), IN DateUp DATETIME,
    OUT RetParam INT)
BEGIN
    INSERT INTO website_premio (title_es, title_en, description_es, description_en, year, `order`, areas, image, slug,
        Diversidad, Visible, Activo, UsuarioAlta, FechaAlta)
    VALUES (Title_Es, Title_En, Description_Es, Description_En, Year, `Order`, Areas, Image, Slug, Diversidad, 1, 1,
        UserUp, DateUp);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premio_UpdatePremio //
CREATE PROCEDURE SP_Backend_Premio_UpdatePremio(IN Id INT, IN Title_Es VARCHAR(100), IN Title_En VARCHAR(100),
    IN Description_Es TEXT, IN Description_En TEXT, IN Year INT, IN `Order` INT, IN Areas VARCHAR(500),
    IN Image VARCHAR(100), IN Slug VARCHAR(150), IN Diversidad BIT, IN UserEdition VARCHAR(50), IN DateEdition DATETIME)
BEGIN
    UPDATE website_premio p SET p.title_es = Title_Es, p.title_en = Title_En, p.description_es = Description_Es,
        p.description_en = Description_En, p.year = Year, p.`order` = `Order`, p.areas = Areas, p.image = Image,
        p.slug = Slug, p.Diversidad = Diversidad, p.UsuarioEdicion = UserEdition, p.FechaEdicion = DateEdition
    WHERE p.id = Id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Premio_UpdatePremioImagen //
CREATE PROCEDURE SP_Backend_Premio_UpdatePremioImagen(IN id INT, IN newName VARCHAR(100))
BEGIN
    UPDATE website_premio p SET p.image = newName WHERE p.id = id;
END //

DELIMITER ;
