-- Eventos y sus ediciones (agenda, contenidos, contenidos extra, video), landing pages con campañas y casos de
-- estudio (EventoDAL, LandingPageDAL, CasosDeEstudioDAL). Listas de ids (áreas, autores, speakers) como texto.
CREATE TABLE IF NOT EXISTS eventos (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Titulo VARCHAR(255) NOT NULL,
    Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS edicionEventos (
    EdicionEvento_id INT AUTO_INCREMENT PRIMARY KEY,
    Evento_id INT NULL,
    AreasPracticas VARCHAR(500) NULL, Autores VARCHAR(500) NULL, Speakers VARCHAR(500) NULL, Lugar VARCHAR(255) NULL,
    ArchivoCalendario VARCHAR(150) NULL, ArchivoCalendario_en VARCHAR(150) NULL,
    Picture VARCHAR(150) NULL, PictureFooter VARCHAR(150) NULL,
    PicturePrincipal_description VARCHAR(255) NULL, PictureFooter_description VARCHAR(255) NULL,
    Title_url VARCHAR(255) NULL, ImagenPrincipalPosY VARCHAR(20) NULL,
    Title_es VARCHAR(255) NULL, Title_en VARCHAR(255) NULL, Header_es TEXT NULL, Header_en TEXT NULL,
    Content_es MEDIUMTEXT NULL, Content_en MEDIUMTEXT NULL, Slug VARCHAR(300) NULL,
    Meta_title_es VARCHAR(255) NULL, Meta_title_en VARCHAR(255) NULL, Meta_description_es TEXT NULL, Meta_description_en TEXT NULL,
    Fecha DATE NULL, FechaHasta DATE NULL, Hora VARCHAR(20) NULL,
    Confirmacion BIT NOT NULL DEFAULT 0,
    Link VARCHAR(500) NULL, Formato VARCHAR(100) NULL, Formato_en VARCHAR(100) NULL,
    LinkGoogle VARCHAR(500) NULL, LinkGoogle_en VARCHAR(500) NULL, Edicion VARCHAR(250) NULL,
    FijarApp BIT NOT NULL DEFAULT 0,
    Cita_es TEXT NULL, Cita_en TEXT NULL, CitaExtra_es TEXT NULL, CitaExtra_en TEXT NULL, UrlTeaser VARCHAR(500) NULL,
    ArchivoAgenda VARCHAR(150) NULL, FormID_es VARCHAR(100) NULL, FormEventoID VARCHAR(100) NULL,
    NombreVideo VARCHAR(255) NULL,
    Habilitado BIT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS eventoAgenda (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    EdicionEvento_id INT NOT NULL,
    Fecha DATE NULL, Hora VARCHAR(20) NULL,
    Titulo_es VARCHAR(255) NULL, Titulo_en VARCHAR(255) NULL, Contenido_es TEXT NULL, Contenido_en TEXT NULL,
    Idioma VARCHAR(20) NULL,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS eventoContenidoOrigen (
    IdOrigenContenido INT AUTO_INCREMENT PRIMARY KEY,
    Origen VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS eventoContenidos (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    EdicionEvento_id INT NOT NULL,
    Url VARCHAR(500) NULL, IdOrigenContenido INT NULL, Parte INT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS eventoContenidoExtras (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    EdicionEvento_id INT NOT NULL,
    TipoContenido VARCHAR(6) NULL, UrlVideo VARCHAR(500) NULL, ArchivoImagen VARCHAR(150) NULL, NombreArchivoImagen VARCHAR(150) NULL,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS campanias (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Titulo VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS landinpages (
    id INT AUTO_INCREMENT PRIMARY KEY,
    AreasPracticas VARCHAR(500) NULL, Autores VARCHAR(500) NULL, Title_url VARCHAR(255) NULL,
    Title_es VARCHAR(255) NULL, Title_en VARCHAR(255) NULL, Header_es TEXT NULL, Header_en TEXT NULL,
    Content_es MEDIUMTEXT NULL, Content_en MEDIUMTEXT NULL, Slug VARCHAR(300) NULL,
    Meta_Title_es VARCHAR(255) NULL, Meta_Title_en VARCHAR(255) NULL, Meta_description_es TEXT NULL, Meta_description_en TEXT NULL,
    Picture VARCHAR(150) NULL, Picture_description VARCHAR(255) NULL,
    Pub_date DATE NULL, ImagenPosY VARCHAR(20) NULL,
    NombreAdjunto_es VARCHAR(100) NULL, NombreAdjunto_en VARCHAR(100) NULL,
    Campania_id INT NULL,
    FijarApp BIT NOT NULL DEFAULT 0,
    featured INT NOT NULL DEFAULT 0, Priorizar INT NOT NULL DEFAULT 0,
    FormID_es VARCHAR(100) NULL, FormID_en VARCHAR(100) NULL,
    Visible INT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS CasosDeEstudio (
    id INT AUTO_INCREMENT PRIMARY KEY,
    Pub_date DATE NULL, AreasPracticas VARCHAR(500) NULL, Autores VARCHAR(500) NULL, Title_url VARCHAR(255) NULL,
    Title_es VARCHAR(255) NULL, Title_en VARCHAR(255) NULL, Header_es TEXT NULL, Header_en TEXT NULL,
    Content_es MEDIUMTEXT NULL, Content_en MEDIUMTEXT NULL, Introduction_es TEXT NULL, Introduction_en TEXT NULL,
    Challenge_Title_es TEXT NULL, Challenge_Title_en TEXT NULL, Challenge_Content_es MEDIUMTEXT NULL, Challenge_Content_en MEDIUMTEXT NULL,
    Solution_Title_es TEXT NULL, Solution_Title_en TEXT NULL, Solution_Content_es MEDIUMTEXT NULL, Solution_Content_en MEDIUMTEXT NULL,
    Result_Title_es TEXT NULL, Result_Title_en TEXT NULL, Result_Content_es MEDIUMTEXT NULL, Result_Content_en MEDIUMTEXT NULL,
    Slug VARCHAR(300) NULL,
    Meta_Title_es VARCHAR(255) NULL, Meta_Title_en VARCHAR(255) NULL, Meta_description_es TEXT NULL, Meta_description_en TEXT NULL,
    Picture VARCHAR(150) NULL, Picture_description VARCHAR(255) NULL, ImagenPosY VARCHAR(20) NULL,
    NombreAdjunto_es VARCHAR(100) NULL, NombreAdjunto_en VARCHAR(100) NULL,
    featured INT NOT NULL DEFAULT 0, Priorizar INT NOT NULL DEFAULT 0,
    FormID_es VARCHAR(100) NULL, FormID_en VARCHAR(100) NULL,
    Visible INT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

INSERT INTO eventoContenidoOrigen (Origen) SELECT 'YouTube' WHERE NOT EXISTS (SELECT 1 FROM eventoContenidoOrigen WHERE Origen = 'YouTube');
INSERT INTO eventoContenidoOrigen (Origen) SELECT 'Vimeo' WHERE NOT EXISTS (SELECT 1 FROM eventoContenidoOrigen WHERE Origen = 'Vimeo');
INSERT INTO eventoContenidoOrigen (Origen) SELECT 'Spotify' WHERE NOT EXISTS (SELECT 1 FROM eventoContenidoOrigen WHERE Origen = 'Spotify');

DELIMITER //

-- ===== Eventos y ediciones =====

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetEventoEdicion //
CREATE PROCEDURE SP_Backend_Evento_GetEventoEdicion()
BEGIN
    SELECT e.* FROM edicionEventos e WHERE e.Activo = 1 ORDER BY e.Fecha DESC, e.EdicionEvento_id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetEventosCombo //
CREATE PROCEDURE SP_Backend_Evento_GetEventosCombo()
BEGIN
    SELECT v.id AS Id, v.Titulo AS Descripcion FROM eventos v WHERE v.Activo = 1 ORDER BY v.Titulo;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_AltaEvento //
CREATE PROCEDURE SP_Backend_Evento_AltaEvento(IN Titulo VARCHAR(255), OUT RetParam INT)
BEGIN
    INSERT INTO eventos (Titulo) VALUES (Titulo);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_InsertEdicionEvento //
CREATE PROCEDURE SP_Backend_Evento_InsertEdicionEvento(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500),
    IN Title_url VARCHAR(255), IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT, IN Header_en TEXT, IN Header_es TEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(255), IN Meta_Title_es VARCHAR(255),
    IN Picture_description VARCHAR(255), IN PictureFooter_description VARCHAR(255), IN Fecha DATE, IN FechaHasta DATE,
    IN Hora VARCHAR(20), IN Slug VARCHAR(300), IN Title_en VARCHAR(255), IN Title_es VARCHAR(255),
    IN ImagenPrincipalPosY VARCHAR(20), IN UserID VARCHAR(50), IN IdEvento INT, IN Lugar VARCHAR(255),
    IN ConConfirmacion BIT, IN Link VARCHAR(500), IN Speakers VARCHAR(500), IN Formato VARCHAR(100),
    IN Formato_en VARCHAR(100), IN LinkGoogle VARCHAR(500), IN LinkGoogleEn VARCHAR(500), IN Edicion VARCHAR(250),
    IN Cita_es TEXT, IN Cita_en TEXT, IN Cita_Extra_es TEXT, IN Cita_Extra_en TEXT, IN UrlTeaser VARCHAR(500),
    IN FormID_es VARCHAR(100), IN FormEventoID VARCHAR(100), OUT RetParam INT)
BEGIN
    INSERT INTO edicionEventos (Evento_id, AreasPracticas, Autores, Speakers, Lugar, PicturePrincipal_description,
        PictureFooter_description, Title_url, ImagenPrincipalPosY, Title_es, Title_en, Header_es, Header_en, Content_es,
        Content_en, Slug, Meta_title_es, Meta_title_en, Meta_description_es, Meta_description_en, Fecha, FechaHasta, Hora,
        Confirmacion, Link, Formato, Formato_en, LinkGoogle, LinkGoogle_en, Edicion, Cita_es, Cita_en, CitaExtra_es,
        CitaExtra_en, UrlTeaser, FormID_es, FormEventoID, FechaAlta, UsuarioAlta)
    VALUES (IdEvento, AreasPracticas, Autores, Speakers, Lugar, Picture_description, PictureFooter_description, Title_url,
        ImagenPrincipalPosY, Title_es, Title_en, Header_es, Header_en, Content_es, Content_en, Slug, Meta_Title_es,
        Meta_Title_en, Meta_Description_es, Meta_Description_en, Fecha, FechaHasta, Hora, IFNULL(ConConfirmacion, 0), Link,
        Formato, Formato_en, LinkGoogle, LinkGoogleEn, Edicion, Cita_es, Cita_en, Cita_Extra_es, Cita_Extra_en, UrlTeaser,
        FormID_es, FormEventoID, NOW(), UserID);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateEdicionEventoByID //
CREATE PROCEDURE SP_Backend_Evento_UpdateEdicionEventoByID(IN EdicionEventoID INT, IN AreasPracticas VARCHAR(500),
    IN Autores VARCHAR(500), IN Title_url VARCHAR(255), IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT,
    IN Header_en TEXT, IN Header_es TEXT, IN Meta_Description_en TEXT, IN Meta_Description_es TEXT,
    IN Meta_Title_en VARCHAR(255), IN Meta_Title_es VARCHAR(255), IN Picture_description VARCHAR(255),
    IN PictureFooter_description VARCHAR(255), IN Fecha DATE, IN FechaHasta DATE, IN Hora VARCHAR(20),
    IN Slug VARCHAR(300), IN Title_en VARCHAR(255), IN Title_es VARCHAR(255), IN ImagenPrincipalPosY VARCHAR(20),
    IN UserID VARCHAR(50), IN IdEvento INT, IN Lugar VARCHAR(255), IN ConConfirmacion BIT, IN Link VARCHAR(500),
    IN Speakers VARCHAR(500), IN Formato VARCHAR(100), IN Formato_en VARCHAR(100), IN LinkGoogle VARCHAR(500),
    IN LinkGoogleEn VARCHAR(500), IN Edicion VARCHAR(250), IN Cita_es TEXT, IN Cita_en TEXT, IN Cita_Extra_es TEXT,
    IN Cita_Extra_en TEXT, IN UrlTeaser VARCHAR(500), IN FormID_es VARCHAR(100), IN FormEventoID VARCHAR(100))
BEGIN
    UPDATE edicionEventos e SET e.Evento_id = IdEvento, e.AreasPracticas = AreasPracticas, e.Autores = Autores,
        e.Speakers = Speakers, e.Lugar = Lugar, e.PicturePrincipal_description = Picture_description,
        e.PictureFooter_description = PictureFooter_description, e.Title_url = Title_url,
        e.ImagenPrincipalPosY = ImagenPrincipalPosY, e.Title_es = Title_es, e.Title_en = Title_en, e.Header_es = Header_es,
        e.Header_en = Header_en, e.Content_es = Content_es, e.Content_en = Content_en, e.Slug = Slug,
        e.Meta_title_es = Meta_Title_es, e.Meta_title_en = Meta_Title_en, e.Meta_description_es = Meta_Description_es,
        e.Meta_description_en = Meta_Description_en, e.Fecha = Fecha, e.FechaHasta = FechaHasta, e.Hora = Hora,
        e.Confirmacion = IFNULL(ConConfirmacion, 0), e.Link = Link, e.Formato = Formato, e.Formato_en = Formato_en,
        e.LinkGoogle = LinkGoogle, e.LinkGoogle_en = LinkGoogleEn, e.Edicion = Edicion, e.Cita_es = Cita_es,
        e.Cita_en = Cita_en, e.CitaExtra_es = Cita_Extra_es, e.CitaExtra_en = Cita_Extra_en, e.UrlTeaser = UrlTeaser,
        e.FormID_es = FormID_es, e.FormEventoID = FormEventoID, e.UsuarioEdicion = UserID, e.FechaEdicion = NOW()
    WHERE e.EdicionEvento_id = EdicionEventoID AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetEdicionEventoByID //
CREATE PROCEDURE SP_Backend_Evento_GetEdicionEventoByID(IN EdicionEventoID INT)
BEGIN
    SELECT e.* FROM edicionEventos e WHERE e.EdicionEvento_id = EdicionEventoID AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_DeleteEdicionEventoByID //
CREATE PROCEDURE SP_Backend_Evento_DeleteEdicionEventoByID(IN IdEdicionEvento INT)
BEGIN
    UPDATE edicionEventos e SET e.Activo = 0, e.FechaEdicion = NOW() WHERE e.EdicionEvento_id = IdEdicionEvento AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateImgPrincipalName //
CREATE PROCEDURE SP_Backend_Evento_UpdateImgPrincipalName(IN IdEdicionEvento INT, IN PicturePrincipal VARCHAR(150))
BEGIN
    UPDATE edicionEventos e SET e.Picture = PicturePrincipal WHERE e.EdicionEvento_id = IdEdicionEvento;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateImgFooterName //
CREATE PROCEDURE SP_Backend_Evento_UpdateImgFooterName(IN IdEdicionEvento INT, IN PictureFooter VARCHAR(150))
BEGIN
    UPDATE edicionEventos e SET e.PictureFooter = PictureFooter WHERE e.EdicionEvento_id = IdEdicionEvento;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateEdicionCalendarName //
CREATE PROCEDURE SP_Backend_Evento_UpdateEdicionCalendarName(IN IdEdicionEvento INT, IN NombreFileCalendario VARCHAR(150))
BEGIN
    UPDATE edicionEventos e SET e.ArchivoCalendario = NombreFileCalendario WHERE e.EdicionEvento_id = IdEdicionEvento;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateEdicionCalendarName_EN //
CREATE PROCEDURE SP_Backend_Evento_UpdateEdicionCalendarName_EN(IN IdEdicionEvento INT, IN NombreFileCalendario VARCHAR(150))
BEGIN
    UPDATE edicionEventos e SET e.ArchivoCalendario_en = NombreFileCalendario WHERE e.EdicionEvento_id = IdEdicionEvento;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateEdicionArchivoAgenda //
CREATE PROCEDURE SP_Backend_Evento_UpdateEdicionArchivoAgenda(IN NombreArchivoAgenda VARCHAR(150), IN IdEdicionEvento INT)
BEGIN
    UPDATE edicionEventos e SET e.ArchivoAgenda = NombreArchivoAgenda WHERE e.EdicionEvento_id = IdEdicionEvento;
END //

-- Habilitado llega con el estado nuevo (el controlador envía !Habilitado).
DROP PROCEDURE IF EXISTS SP_Backend_Evento_Habilitar //
CREATE PROCEDURE SP_Backend_Evento_Habilitar(IN IdEdicionEvento INT, IN Habilitado BIT)
BEGIN
    UPDATE edicionEventos e SET e.Habilitado = Habilitado, e.FechaEdicion = NOW()
    WHERE e.EdicionEvento_id = IdEdicionEvento AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetAdjuntoEvento //
CREATE PROCEDURE SP_Backend_Evento_GetAdjuntoEvento(IN IdEdicionEvento INT)
BEGIN
    SELECT e.EdicionEvento_id AS IdEdicionEvento, e.NombreVideo FROM edicionEventos e
    WHERE e.EdicionEvento_id = IdEdicionEvento AND e.NombreVideo IS NOT NULL;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateNombreVideo //
CREATE PROCEDURE SP_Backend_Evento_UpdateNombreVideo(IN IdEdicionEvento INT, IN NombreVideo VARCHAR(255))
BEGIN
    UPDATE edicionEventos e SET e.NombreVideo = NombreVideo WHERE e.EdicionEvento_id = IdEdicionEvento AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_DeleteVideo //
CREATE PROCEDURE SP_Backend_Evento_DeleteVideo(IN IdEdicionEvento INT)
BEGIN
    UPDATE edicionEventos e SET e.NombreVideo = NULL WHERE e.EdicionEvento_id = IdEdicionEvento AND e.NombreVideo IS NOT NULL;
END //

-- Fija un único contenido para la app: "Evento" (edicionEventos) o "Dossier" (landinpages).
DROP PROCEDURE IF EXISTS SP_Backend_Contenido_FijarContenidoAPP //
CREATE PROCEDURE SP_Backend_Contenido_FijarContenidoAPP(IN Id INT, IN TipoContenido VARCHAR(20))
BEGIN
    UPDATE edicionEventos e SET e.FijarApp = 0 WHERE e.FijarApp = 1;
    UPDATE landinpages l SET l.FijarApp = 0 WHERE l.FijarApp = 1;
    IF TipoContenido = 'Evento' THEN
        UPDATE edicionEventos e SET e.FijarApp = 1 WHERE e.EdicionEvento_id = Id;
    ELSE
        UPDATE landinpages l SET l.FijarApp = 1 WHERE l.id = Id AND TipoContenido = 'Dossier';
    END IF;
END //

-- ===== Contenidos de la edición =====

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetContenidoOrigen //
CREATE PROCEDURE SP_Backend_Evento_GetContenidoOrigen()
BEGIN
    SELECT o.IdOrigenContenido, o.Origen FROM eventoContenidoOrigen o ORDER BY o.IdOrigenContenido;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_InsertarEdicionEventoContenido //
CREATE PROCEDURE SP_Backend_Evento_InsertarEdicionEventoContenido(IN EdicionEvento_id INT, IN Url VARCHAR(500),
    IN Parte INT, IN IdOrigenContenido INT, IN UsuarioAlta VARCHAR(50))
BEGIN
    INSERT INTO eventoContenidos (EdicionEvento_id, Url, Parte, IdOrigenContenido, FechaAlta, UsuarioAlta)
    VALUES (EdicionEvento_id, Url, Parte, IdOrigenContenido, NOW(), UsuarioAlta);
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetEventoContenidos //
CREATE PROCEDURE SP_Backend_Evento_GetEventoContenidos(IN Id INT)
BEGIN
    SELECT c.*, o.Origen FROM eventoContenidos c LEFT JOIN eventoContenidoOrigen o ON o.IdOrigenContenido = c.IdOrigenContenido
    WHERE c.EdicionEvento_id = Id AND c.Activo = 1 ORDER BY c.Parte, c.Id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_DeleteEventoContenido //
CREATE PROCEDURE SP_Backend_Evento_DeleteEventoContenido(IN Id INT, IN Usuario VARCHAR(50))
BEGIN
    UPDATE eventoContenidos c SET c.Activo = 0, c.UsuarioEdicion = Usuario, c.FechaEdicion = NOW() WHERE c.Id = Id AND c.Activo = 1;
END //

-- ===== Agenda =====

DROP PROCEDURE IF EXISTS SP_Backend_Evento_AltaAgenda //
CREATE PROCEDURE SP_Backend_Evento_AltaAgenda(IN EdicionEvento_id INT, IN Fecha DATE, IN Hora VARCHAR(20),
    IN Titulo_es VARCHAR(255), IN Titulo_en VARCHAR(255), IN Contenido_es TEXT, IN Contenido_en TEXT,
    IN Idioma VARCHAR(20), IN UsuarioAlta VARCHAR(50))
BEGIN
    INSERT INTO eventoAgenda (EdicionEvento_id, Fecha, Hora, Titulo_es, Titulo_en, Contenido_es, Contenido_en, Idioma, FechaAlta, UsuarioAlta)
    VALUES (EdicionEvento_id, Fecha, Hora, Titulo_es, Titulo_en, Contenido_es, Contenido_en, Idioma, NOW(), UsuarioAlta);
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_ObtenerAgendas //
CREATE PROCEDURE SP_Backend_Evento_ObtenerAgendas(IN IdEdicionEvento INT)
BEGIN
    SELECT a.* FROM eventoAgenda a WHERE a.EdicionEvento_id = IdEdicionEvento AND a.Activo = 1 ORDER BY a.Fecha, a.Hora, a.Id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_ObtenerAgendaByID //
CREATE PROCEDURE SP_Backend_Evento_ObtenerAgendaByID(IN IdAgenda INT)
BEGIN
    SELECT a.* FROM eventoAgenda a WHERE a.Id = IdAgenda AND a.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_UpdateEdicionAgenda //
CREATE PROCEDURE SP_Backend_Evento_UpdateEdicionAgenda(IN Id INT, IN Fecha DATE, IN Hora VARCHAR(20),
    IN Titulo_es VARCHAR(255), IN Titulo_en VARCHAR(255), IN Contenido_es TEXT, IN Contenido_en TEXT,
    IN Idioma VARCHAR(20), IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE eventoAgenda a SET a.Fecha = Fecha, a.Hora = Hora, a.Titulo_es = Titulo_es, a.Titulo_en = Titulo_en,
        a.Contenido_es = Contenido_es, a.Contenido_en = Contenido_en, a.Idioma = Idioma,
        a.UsuarioEdicion = UsuarioEdicion, a.FechaEdicion = NOW()
    WHERE a.Id = Id AND a.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_DeleteAgenda //
CREATE PROCEDURE SP_Backend_Evento_DeleteAgenda(IN IdAgenda INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE eventoAgenda a SET a.Activo = 0, a.UsuarioEdicion = UsuarioEdicion, a.FechaEdicion = NOW()
    WHERE a.Id = IdAgenda AND a.Activo = 1;
END //

-- ===== Contenido extra =====

DROP PROCEDURE IF EXISTS SP_Backend_Evento_InsertContenidoExtra //
CREATE PROCEDURE SP_Backend_Evento_InsertContenidoExtra(IN EdicionEvento_id INT, IN TipoContenido VARCHAR(6),
    IN UrlVideo VARCHAR(500), IN ArchivoImagen VARCHAR(150), IN NombreArchivoImagen VARCHAR(150),
    IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO eventoContenidoExtras (EdicionEvento_id, TipoContenido, UrlVideo, ArchivoImagen, NombreArchivoImagen, FechaAlta, UsuarioAlta)
    VALUES (EdicionEvento_id, TipoContenido, UrlVideo, ArchivoImagen, NombreArchivoImagen, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_GetContenidoExtra //
CREATE PROCEDURE SP_Backend_Evento_GetContenidoExtra(IN EdicionEvento_id INT)
BEGIN
    SELECT x.* FROM eventoContenidoExtras x WHERE x.EdicionEvento_id = EdicionEvento_id AND x.Activo = 1 ORDER BY x.Id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_NormalizarContenidoExtra //
CREATE PROCEDURE SP_Backend_Evento_NormalizarContenidoExtra(IN IdContenidoExtra INT, IN ArchivoImagen VARCHAR(150))
BEGIN
    UPDATE eventoContenidoExtras x SET x.ArchivoImagen = ArchivoImagen WHERE x.Id = IdContenidoExtra;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Evento_DeleteContenidoExtra //
CREATE PROCEDURE SP_Backend_Evento_DeleteContenidoExtra(IN IdContenidoExtra INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE eventoContenidoExtras x SET x.Activo = 0, x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.Id = IdContenidoExtra AND x.Activo = 1;
END //

-- ===== Landing pages y campañas =====

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_GetLandingPages //
CREATE PROCEDURE SP_Backend_LandingPage_GetLandingPages()
BEGIN
    SELECT l.* FROM landinpages l WHERE l.Activo = 1 ORDER BY l.Pub_date DESC, l.id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_GetLandingPageByID //
CREATE PROCEDURE SP_Backend_LandingPage_GetLandingPageByID(IN IdLanding INT)
BEGIN
    SELECT l.* FROM landinpages l WHERE l.id = IdLanding AND l.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_Insert //
CREATE PROCEDURE SP_Backend_LandingPage_Insert(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500),
    IN Title_url VARCHAR(255), IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT, IN Header_en TEXT, IN Header_es TEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(255), IN Meta_Title_es VARCHAR(255),
    IN Pub_Date DATE, IN Slug VARCHAR(300), IN Title_en VARCHAR(255), IN Title_es VARCHAR(255), IN ImagenPosY VARCHAR(20),
    IN NombreAdjuntoOriginal_es VARCHAR(100), IN NombreAdjuntoOriginal_en VARCHAR(100), IN Picture_description VARCHAR(255),
    IN UsuarioAlta VARCHAR(50), IN IdCampania INT, IN featured INT, IN Priorizar INT, IN FormId_es VARCHAR(100),
    IN FormId_en VARCHAR(100), OUT RetParam INT)
BEGIN
    INSERT INTO landinpages (AreasPracticas, Autores, Title_url, Title_es, Title_en, Header_es, Header_en, Content_es,
        Content_en, Slug, Meta_Title_es, Meta_Title_en, Meta_description_es, Meta_description_en, Picture_description,
        Pub_date, ImagenPosY, NombreAdjunto_es, NombreAdjunto_en, Campania_id, featured, Priorizar, FormID_es, FormID_en,
        FechaAlta, UsuarioAlta)
    VALUES (AreasPracticas, Autores, Title_url, Title_es, Title_en, Header_es, Header_en, Content_es, Content_en, Slug,
        Meta_Title_es, Meta_Title_en, Meta_Description_es, Meta_Description_en, Picture_description, Pub_Date, ImagenPosY,
        NombreAdjuntoOriginal_es, NombreAdjuntoOriginal_en, IdCampania, IFNULL(featured, 0), IFNULL(Priorizar, 0),
        FormId_es, FormId_en, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_Update //
CREATE PROCEDURE SP_Backend_LandingPage_Update(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500),
    IN Title_url VARCHAR(255), IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT, IN Header_en TEXT, IN Header_es TEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(255), IN Meta_Title_es VARCHAR(255),
    IN Pub_Date DATE, IN Slug VARCHAR(300), IN Title_en VARCHAR(255), IN Title_es VARCHAR(255), IN ImagenPosY VARCHAR(20),
    IN NombreAdjuntoOriginal_es VARCHAR(100), IN NombreAdjuntoOriginal_en VARCHAR(100), IN Picture_description VARCHAR(255),
    IN UsuarioEdicion VARCHAR(50), IN IdLanding INT, IN IdCampania INT, IN featured INT, IN Priorizar INT,
    IN FormId_es VARCHAR(100), IN FormId_en VARCHAR(100))
BEGIN
    UPDATE landinpages l SET l.AreasPracticas = AreasPracticas, l.Autores = Autores, l.Title_url = Title_url,
        l.Title_es = Title_es, l.Title_en = Title_en, l.Header_es = Header_es, l.Header_en = Header_en,
        l.Content_es = Content_es, l.Content_en = Content_en, l.Slug = Slug, l.Meta_Title_es = Meta_Title_es,
        l.Meta_Title_en = Meta_Title_en, l.Meta_description_es = Meta_Description_es,
        l.Meta_description_en = Meta_Description_en, l.Picture_description = Picture_description, l.Pub_date = Pub_Date,
        l.ImagenPosY = ImagenPosY, l.NombreAdjunto_es = NombreAdjuntoOriginal_es, l.NombreAdjunto_en = NombreAdjuntoOriginal_en,
        l.Campania_id = IdCampania, l.featured = IFNULL(featured, 0), l.Priorizar = IFNULL(Priorizar, 0),
        l.FormID_es = FormId_es, l.FormID_en = FormId_en, l.UsuarioEdicion = UsuarioEdicion, l.FechaEdicion = NOW()
    WHERE l.id = IdLanding AND l.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_UpdateLinkPicture //
CREATE PROCEDURE SP_Backend_LandingPage_UpdateLinkPicture(IN IdLanding INT, IN PictureName VARCHAR(150))
BEGIN
    UPDATE landinpages l SET l.Picture = PictureName WHERE l.id = IdLanding;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_UpdateLinkAdjunto //
CREATE PROCEDURE SP_Backend_LandingPage_UpdateLinkAdjunto(IN IdLanding INT, IN AdjuntoName VARCHAR(100), IN Idioma VARCHAR(2))
BEGIN
    UPDATE landinpages l SET l.NombreAdjunto_es = IF(Idioma = 'es', AdjuntoName, l.NombreAdjunto_es),
        l.NombreAdjunto_en = IF(Idioma = 'en', AdjuntoName, l.NombreAdjunto_en)
    WHERE l.id = IdLanding AND Idioma IN ('es', 'en');
END //

-- Visible llega con el estado actual (el mensaje del controlador dice "Deshabilitado" cuando es 1): se invierte.
DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_UpdateVisible //
CREATE PROCEDURE SP_Backend_LandingPage_UpdateVisible(IN IdLanding INT, IN Visible INT)
BEGIN
    UPDATE landinpages l SET l.Visible = IF(Visible = 1, 0, 1), l.FechaEdicion = NOW() WHERE l.id = IdLanding AND l.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_Delete //
CREATE PROCEDURE SP_Backend_LandingPage_Delete(IN IdLanding INT, IN UserId VARCHAR(50))
BEGIN
    UPDATE landinpages l SET l.Activo = 0, l.UsuarioEdicion = UserId, l.FechaEdicion = NOW() WHERE l.id = IdLanding AND l.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_GetCampaniasCombo //
CREATE PROCEDURE SP_Backend_LandingPage_GetCampaniasCombo()
BEGIN
    SELECT c.id AS Id, c.Titulo AS Descripcion FROM campanias c ORDER BY c.Titulo;
END //

DROP PROCEDURE IF EXISTS SP_Backend_LandingPage_InsertCampania //
CREATE PROCEDURE SP_Backend_LandingPage_InsertCampania(IN TituloCampania VARCHAR(255), OUT RetParam INT)
BEGIN
    INSERT INTO campanias (Titulo) VALUES (TituloCampania);
    SET RetParam = LAST_INSERT_ID();
END //

-- ===== Casos de estudio =====

DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_GetCasosDeEstudio //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_GetCasosDeEstudio()
BEGIN
    SELECT c.* FROM CasosDeEstudio c WHERE c.Activo = 1 ORDER BY c.Pub_date DESC, c.id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_GetCasoById //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_GetCasoById(IN IdCaso INT)
BEGIN
    SELECT c.* FROM CasosDeEstudio c WHERE c.id = IdCaso AND c.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_Insert //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_Insert(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500),
    IN Title_url VARCHAR(255), IN Title_en VARCHAR(255), IN Title_es VARCHAR(255), IN Content_en MEDIUMTEXT,
    IN Content_es MEDIUMTEXT, IN Header_en TEXT, IN Header_es TEXT, IN Introduction_es TEXT, IN Introduction_en TEXT,
    IN Challenge_Title_en TEXT, IN Challenge_Title_es TEXT, IN Challenge_Content_en MEDIUMTEXT, IN Challenge_Content_es MEDIUMTEXT,
    IN Solution_Title_en TEXT, IN Solution_Title_es TEXT, IN Solution_Content_en MEDIUMTEXT, IN Solution_Content_es MEDIUMTEXT,
    IN Result_Title_es TEXT, IN Result_Title_en TEXT, IN Result_Content_es MEDIUMTEXT, IN Result_Content_en MEDIUMTEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(255), IN Meta_Title_es VARCHAR(255),
    IN Pub_Date DATE, IN Slug VARCHAR(300), IN ImagenPosY VARCHAR(20), IN NombreAdjuntoOriginal_es VARCHAR(100),
    IN NombreAdjuntoOriginal_en VARCHAR(100), IN Picture_description VARCHAR(255), IN UsuarioAlta VARCHAR(50),
    IN featured INT, IN Priorizar INT, IN FormID_es VARCHAR(100), IN FormID_en VARCHAR(100), OUT RetParam INT)
BEGIN
    INSERT INTO CasosDeEstudio (Pub_date, AreasPracticas, Autores, Title_url, Title_es, Title_en, Header_es, Header_en,
        Content_es, Content_en, Introduction_es, Introduction_en, Challenge_Title_es, Challenge_Title_en,
        Challenge_Content_es, Challenge_Content_en, Solution_Title_es, Solution_Title_en, Solution_Content_es,
        Solution_Content_en, Result_Title_es, Result_Title_en, Result_Content_es, Result_Content_en, Slug, Meta_Title_es,
        Meta_Title_en, Meta_description_es, Meta_description_en, Picture_description, ImagenPosY, NombreAdjunto_es,
        NombreAdjunto_en, featured, Priorizar, FormID_es, FormID_en, FechaAlta, UsuarioAlta)
    VALUES (Pub_Date, AreasPracticas, Autores, Title_url, Title_es, Title_en, Header_es, Header_en, Content_es, Content_en,
        Introduction_es, Introduction_en, Challenge_Title_es, Challenge_Title_en, Challenge_Content_es, Challenge_Content_en,
        Solution_Title_es, Solution_Title_en, Solution_Content_es, Solution_Content_en, Result_Title_es, Result_Title_en,
        Result_Content_es, Result_Content_en, Slug, Meta_Title_es, Meta_Title_en, Meta_Description_es, Meta_Description_en,
        Picture_description, ImagenPosY, NombreAdjuntoOriginal_es, NombreAdjuntoOriginal_en, IFNULL(featured, 0),
        IFNULL(Priorizar, 0), FormID_es, FormID_en, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_CasoDeEstudio_Update //
CREATE PROCEDURE SP_Backend_CasoDeEstudio_Update(IN AreasPracticas VARCHAR(500), IN Autores VARCHAR(500),
    IN Title_url VARCHAR(255), IN Content_en MEDIUMTEXT, IN Content_es MEDIUMTEXT, IN Header_en TEXT, IN Header_es TEXT,
    IN Introduction_es TEXT, IN Introduction_en TEXT, IN Challenge_Title_en TEXT, IN Challenge_Title_es TEXT,
    IN Challenge_Content_en MEDIUMTEXT, IN Challenge_Content_es MEDIUMTEXT, IN Solution_Title_en TEXT,
    IN Solution_Title_es TEXT, IN Solution_Content_en MEDIUMTEXT, IN Solution_Content_es MEDIUMTEXT,
    IN Result_Title_es TEXT, IN Result_Title_en TEXT, IN Result_Content_es MEDIUMTEXT, IN Result_Content_en MEDIUMTEXT,
    IN Meta_Description_en TEXT, IN Meta_Description_es TEXT, IN Meta_Title_en VARCHAR(255), IN Meta_Title_es VARCHAR(255),
    IN Pub_Date DATE, IN Slug VARCHAR(300), IN Title_en VARCHAR(255), IN Title_es VARCHAR(255), IN ImagenPosY VARCHAR(20),
    IN NombreAdjuntoOriginal_es VARCHAR(100), IN NombreAdjuntoOriginal_en VARCHAR(100), IN Picture_description VARCHAR(255),
    IN UsuarioEdicion VARCHAR(50), IN IdCaso INT, IN featured INT, IN Priorizar INT, IN FormID_es VARCHAR(100),
    IN FormID_en VARCHAR(100))
BEGIN
    UPDATE CasosDeEstudio c SET c.AreasPracticas = AreasPracticas, c.Autores = Autores, c.Title_url = Title_url,
        c.Content_es = Content_es, c.Content_en = Content_en, c.Header_es = Header_es, c.Header_en = Header_en,
        c.Introduction_es = Introduction_es, c.Introduction_en = Introduction_en,
        c.Challenge_Title_es = Challenge_Title_es, c.Challenge_Title_en = Challenge_Title_en,
        c.Challenge_Content_es = Challenge_Content_es, c.Challenge_Content_en = Challenge_Content_en,
        c.Solution_Title_es = Solution_Title_es, c.Solution_Title_en = Solution_Title_en,
        c.Solution_Content_es = Solution_Content_es, c.Solution_Content_en = Solution_Content_en,
        c.Result_Title_es = Result_Title_es, c.Result_Title_en = Result_Title_en,
        c.Result_Content_es = Result_Content_es, c.Result_Content_en = Result_Content_en,
        c.Meta_description_es = Meta_Description_es, c.Meta_description_en = Meta_Description_en,
        c.Meta_Title_es = Meta_Title_es, c.Meta_Title_en = Meta_Title_en, c.Pub_date = Pub_Date, c.Slug = Slug,
        c.Title_es = Title_es, c.Title_en = Title_en, c.ImagenPosY = ImagenPosY,
        c.NombreAdjunto_es = NombreAdjuntoOriginal_es, c.NombreAdjunto_en = NombreAdjuntoOriginal_en,
        c.Picture_description = Picture_description, c.featured = IFNULL(featured, 0), c.Priorizar = IFNULL(Priorizar, 0),
        c.FormID_es = FormID_es, c.FormID_en = FormID_en, c.UsuarioEdicion = UsuarioEdicion, c.FechaEdicion = NOW()
    WHERE c.id = IdCaso AND c.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_UpdateLinkAdjunto //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_UpdateLinkAdjunto(IN IdCaso INT, IN AdjuntoName VARCHAR(100), IN Idioma VARCHAR(2))
BEGIN
    UPDATE CasosDeEstudio c SET c.NombreAdjunto_es = IF(Idioma = 'es', AdjuntoName, c.NombreAdjunto_es),
        c.NombreAdjunto_en = IF(Idioma = 'en', AdjuntoName, c.NombreAdjunto_en)
    WHERE c.id = IdCaso AND Idioma IN ('es', 'en');
END //

DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_UpdateLinkPicture //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_UpdateLinkPicture(IN IdCaso INT, IN PictureName VARCHAR(150))
BEGIN
    UPDATE CasosDeEstudio c SET c.Picture = PictureName WHERE c.id = IdCaso;
END //

-- Visible llega con el estado actual (como en landing pages): se invierte.
DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_UpdateVisible //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_UpdateVisible(IN IdCaso INT, IN Visible INT)
BEGIN
    UPDATE CasosDeEstudio c SET c.Visible = IF(Visible = 1, 0, 1), c.FechaEdicion = NOW() WHERE c.id = IdCaso AND c.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_CasosDeEstudio_Delete //
CREATE PROCEDURE SP_Backend_CasosDeEstudio_Delete(IN IdCaso INT, IN UserId VARCHAR(50))
BEGIN
    UPDATE CasosDeEstudio c SET c.Activo = 0, c.UsuarioEdicion = UserId, c.FechaEdicion = NOW() WHERE c.id = IdCaso AND c.Activo = 1;
END //

DELIMITER ;
