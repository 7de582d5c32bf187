-- Slides (SlideDAL; SlideBLL lee website_slide por BaseBLL), Tordevik News (TordevikNewsDAL; TordevikNewsBLL lee
-- publications_marvalnews por BaseBLL) y ofertas laborales (OfertaLaboralDAL).
CREATE TABLE IF NOT EXISTS website_slide (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Orden INT NOT NULL DEFAULT 0,
    section_name VARCHAR(50) NULL,
    image VARCHAR(100) NULL,
    panel_color VARCHAR(50) NULL,
    title_en VARCHAR(500) NULL, title_es VARCHAR(500) NULL,
    header_en TEXT NULL, header_es TEXT NULL,
    link VARCHAR(255) NULL,
    UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL,
    Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS publications_marvalnews (
    id INT AUTO_INCREMENT PRIMARY KEY,
    link VARCHAR(255) NULL,
    date DATE NULL,
    title VARCHAR(255) NULL,
    link_es VARCHAR(255) NULL, link_en VARCHAR(255) NULL, link_pt VARCHAR(255) NULL,
    title_es VARCHAR(50) NULL, title_en VARCHAR(50) NULL, title_pt VARCHAR(50) NULL,
    nro INT NOT NULL DEFAULT 0,
    Activo BIT NOT NULL DEFAULT 1,
    Habilitado BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS website_ofertalaboral (
    IdOferta INT AUTO_INCREMENT PRIMARY KEY,
    FechaAlta DATETIME NULL,
    FechaBaja DATETIME NULL,
    Titulo_ES VARCHAR(255) NULL, Descripcion_ES TEXT NULL,
    Titulo_EN VARCHAR(255) NULL, Descripcion_EN TEXT NULL,
    Habilitado BIT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1
);

DELIMITER //

-- Slides --------------------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS SP_Backend_Slide_DeleteByID //
CREATE PROCEDURE SP_Backend_Slide_DeleteByID(IN SlideID INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_slide s SET s.Activo = 0, s.UsuarioEdicion = UsuarioEdicion, s.FechaEdicion = NOW()
    WHERE s.id = SlideID AND s.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Slide_Insert //
CREATE PROCEDURE SP_Backend_Slide_Insert(IN Image VARCHAR(100), IN Link VARCHAR(255), IN Orden INT,
    IN Panel_color VARCHAR(50), IN Section_name VARCHAR(50), IN Title_en VARCHAR(500), IN Title_es VARCHAR(500),
    IN Header_es TEXT, IN Header_en TEXT, IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO website_slide (image, link, Orden, panel_color, section_name, title_en, title_es, header_es, header_en,
        UsuarioAlta, FechaAlta, Activo)
    VALUES (Image, Link, Orden, Panel_color, Section_name, Title_en, Title_es, Header_es, Header_en, UsuarioAlta, NOW(), 1);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Slide_Update //
CREATE PROCEDURE SP_Backend_Slide_Update(IN Image VARCHAR(100), IN Link VARCHAR(255), IN Orden INT,
    IN Panel_color VARCHAR(50), IN Section_name VARCHAR(50), IN Title_en VARCHAR(500), IN Title_es VARCHAR(500),
    IN Header_es TEXT, IN Header_en TEXT, IN UsuarioEdicion VARCHAR(50), IN SlideID INT)
BEGIN
    UPDATE website_slide s SET s.image = Image, s.link = Link, s.Orden = Orden, s.panel_color = Panel_color,
        s.section_name = Section_name, s.title_en = Title_en, s.title_es = Title_es, s.header_es = Header_es,
        s.header_en = Header_en, s.UsuarioEdicion = UsuarioEdicion, s.FechaEdicion = NOW()
    WHERE s.id = SlideID AND s.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Slide_Imagen_Normalizar //
CREATE PROCEDURE SP_Backend_Slide_Imagen_Normalizar(IN SlideID INT, IN Imagen VARCHAR(100))
BEGIN
    UPDATE website_slide s SET s.image = Imagen WHERE s.id = SlideID;
END //

-- Tordevik News -------------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS SP_Backend_TordevikNews_Habilitar //
CREATE PROCEDURE SP_Backend_TordevikNews_Habilitar(IN id INT, IN Habilitado INT)
BEGIN
    UPDATE publications_marvalnews n SET n.Habilitado = Habilitado WHERE n.id = id AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_TordevikNews_DeleteByID //
CREATE PROCEDURE SP_Backend_TordevikNews_DeleteByID(IN id INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE publications_marvalnews n SET n.Activo = 0, n.UsuarioEdicion = UsuarioEdicion, n.FechaEdicion = NOW()
    WHERE n.id = id AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_TordevikNews_Insert //
CREATE PROCEDURE SP_Backend_TordevikNews_Insert(IN date DATE, IN nro INT, IN title_es VARCHAR(50), IN title_en VARCHAR(50),
    IN link_es VARCHAR(255), IN link_en VARCHAR(255), IN UsuarioAlta VARCHAR(50), OUT Identity INT)
BEGIN
    INSERT INTO publications_marvalnews (date, nro, title_es, title_en, link_es, link_en, Activo, Habilitado, FechaAlta, UsuarioAlta)
    VALUES (date, nro, title_es, title_en, link_es, link_en, 1, 1, NOW(), UsuarioAlta);
    SET Identity = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_TordevikNews_Update //
CREATE PROCEDURE SP_Backend_TordevikNews_Update(IN id INT, IN date DATE, IN nro INT, IN title_es VARCHAR(50),
    IN title_en VARCHAR(50), IN link_es VARCHAR(255), IN link_en VARCHAR(255), IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE publications_marvalnews n SET n.date = date, n.nro = nro, n.title_es = title_es, n.title_en = title_en,
        n.link_es = link_es, n.link_en = link_en, n.UsuarioEdicion = UsuarioEdicion, n.FechaEdicion = NOW()
    WHERE n.id = id AND n.Activo = 1;
END //

-- Ofertas laborales ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS SP_Backend_OfertaLaboral_Get //
CREATE PROCEDURE SP_Backend_OfertaLaboral_Get()
BEGIN
    SELECT o.IdOferta, o.FechaAlta, o.FechaBaja, o.Titulo_ES, o.Descripcion_ES, o.Titulo_EN, o.Descripcion_EN, o.Habilitado
    FROM website_ofertalaboral o WHERE o.Activo = 1 ORDER BY o.FechaAlta DESC, o.IdOferta DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_OfertaLaboral_GetById //
CREATE PROCEDURE SP_Backend_OfertaLaboral_GetById(IN IdOferta INT)
BEGIN
    SELECT o.IdOferta, o.FechaAlta, o.FechaBaja, o.Titulo_ES, o.Descripcion_ES, o.Titulo_EN, o.Descripcion_EN, o.Habilitado
    FROM website_ofertalaboral o WHERE o.IdOferta = IdOferta AND o.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_OfertaLaboral_Habilitar //
CREATE PROCEDURE SP_Backend_OfertaLaboral_Habilitar(IN IdOferta INT, IN Habilitado BIT)
BEGIN
    UPDATE website_ofertalaboral o SET o.Habilitado = Habilitado WHERE o.IdOferta = IdOferta AND o.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_OfertaLaboral_Baja //
CREATE PROCEDURE SP_Backend_OfertaLaboral_Baja(IN IdOferta INT)
BEGIN
    UPDATE website_ofertalaboral o SET o.Activo = 0 WHERE o.IdOferta = IdOferta AND o.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_OfertaLaboral_Alta //
CREATE PROCEDURE SP_Backend_OfertaLaboral_Alta(IN FechaAlta DATETIME, IN FechaBaja DATETIME, IN Titulo_ES VARCHAR(255),
    IN Descripcion_ES TEXT, IN Titulo_EN VARCHAR(255), IN Descripcion_EN TEXT)
BEGIN
    INSERT INTO website_ofertalaboral (FechaAlta, FechaBaja, Titulo_ES, Descripcion_ES, Titulo_EN, Descripcion_EN, Habilitado, Activo)
    VALUES (FechaAlta, FechaBaja, Titulo_ES, Descripcion_ES, Titulo_EN, Descripcion_EN, 1, 1);
END //

DROP PROCEDURE IF EXISTS SP_Backend_OfertaLaboral_Update //
CREATE PROCEDURE SP_Backend_OfertaLaboral_Update(IN IdOferta INT, IN FechaAlta DATETIME, IN FechaBaja DATETIME,
    IN Titulo_ES VARCHAR(255), IN Descripcion_ES TEXT, IN Titulo_EN VARCHAR(255), IN Descripcion_EN TEXT)
BEGIN
    UPDATE website_ofertalaboral o SET o.FechaAlta = FechaAlta, o.FechaBaja = FechaBaja, o.Titulo_ES = Titulo_ES,
        o.Descripcion_ES = Descripcion_ES, o.Titulo_EN = Titulo_EN, o.Descripcion_EN = Descripcion_EN
    WHERE o.IdOferta = IdOferta AND o.Activo = 1;
END //

DELIMITER ;
