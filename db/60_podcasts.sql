-- Podcasts con sus episodios (PodcastDAL) y newsletters (NewslettersDAL). Las áreas salen de profesionals_practicearea;
-- las listas de áreas y autores de un episodio se guardan como texto de ids separados por comas.
CREATE TABLE IF NOT EXISTS Podcast (
    Podcast_Id INT AUTO_INCREMENT PRIMARY KEY,
    Titulo_es VARCHAR(250) NULL, Titulo_en VARCHAR(250) NULL,
    Picture VARCHAR(250) NULL, Picture_description VARCHAR(500) NULL,
    Activo BIT NOT NULL DEFAULT 1, Visible BIT NOT NULL DEFAULT 0,
    Meta_Title_es VARCHAR(250) NULL, Meta_Title_en VARCHAR(250) NULL,
    Meta_descripcion_es TEXT NULL, Meta_descripcion_en TEXT NULL,
    Slug VARCHAR(250) NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS episodioPodcast (
    Episodio_Id INT AUTO_INCREMENT PRIMARY KEY,
    Podcast_Id INT NOT NULL,
    Numero INT NOT NULL,
    Titulo_es VARCHAR(250) NULL, Titulo_en VARCHAR(250) NULL,
    Fecha DATE NULL,
    Duracion INT NULL,
    Link_Spotify VARCHAR(500) NULL, Link_ITunes VARCHAR(500) NULL,
    Picture VARCHAR(250) NULL, Picture_description VARCHAR(500) NULL,
    AreasPracticas VARCHAR(500) NULL, Autores VARCHAR(500) NULL,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS newsletters (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Title VARCHAR(250) NOT NULL,
    IdArea INT NULL,
    `Date` DATE NULL,
    Link VARCHAR(500) NULL,
    Image VARCHAR(250) NULL,
    Visible INT NOT NULL DEFAULT 1,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

DELIMITER //

-- ---------- Podcast ----------
DROP PROCEDURE IF EXISTS SP_Backend_Podcast_Get //
CREATE PROCEDURE SP_Backend_Podcast_Get()
BEGIN
    SELECT p.* FROM Podcast p WHERE p.Activo = 1 ORDER BY p.Podcast_Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Podcast_GetById //
CREATE PROCEDURE SP_Backend_Podcast_GetById(IN Id INT)
BEGIN
    SELECT p.* FROM Podcast p WHERE p.Podcast_Id = Id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Podcast_Insert //
CREATE PROCEDURE SP_Backend_Podcast_Insert(IN Picture VARCHAR(250), IN Picture_description VARCHAR(500),
    IN Titulo_es VARCHAR(250), IN Meta_title_es VARCHAR(250), IN Meta_description_es TEXT,
    IN Titulo_en VARCHAR(250), IN Meta_description_en TEXT, IN Meta_title_en VARCHAR(250),
    IN Slug VARCHAR(250), IN UsuarioAlta VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO Podcast (Picture, Picture_description, Titulo_es, Meta_Title_es, Meta_descripcion_es, Titulo_en,
        Meta_descripcion_en, Meta_Title_en, Slug, Activo, Visible, FechaAlta, UsuarioAlta)
    VALUES (Picture, Picture_description, Titulo_es, Meta_title_es, Meta_description_es, Titulo_en,
        Meta_description_en, Meta_title_en, Slug, 1, 0, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
    SELECT RetParam;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Podcast_Update //
CREATE PROCEDURE SP_Backend_Podcast_Update(IN Podcast_Id INT, IN Picture VARCHAR(250), IN Picture_description VARCHAR(500),
    IN Titulo_es VARCHAR(250), IN Meta_title_es VARCHAR(250), IN Meta_description_es TEXT,
    IN Titulo_en VARCHAR(250), IN Meta_title_en VARCHAR(250), IN Meta_description_en TEXT,
    IN Slug VARCHAR(250), IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE Podcast p SET p.Picture = Picture, p.Picture_description = Picture_description, p.Titulo_es = Titulo_es,
        p.Meta_Title_es = Meta_title_es, p.Meta_descripcion_es = Meta_description_es, p.Titulo_en = Titulo_en,
        p.Meta_Title_en = Meta_title_en, p.Meta_descripcion_en = Meta_description_en, p.Slug = Slug,
        p.UsuarioEdicion = UsuarioEdicion, p.FechaEdicion = NOW()
    WHERE p.Podcast_Id = Podcast_Id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Podcast_Picture_Normalizar //
CREATE PROCEDURE SP_Backend_Podcast_Picture_Normalizar(IN PodcastID INT, IN Picture VARCHAR(250))
BEGIN
    UPDATE Podcast p SET p.Picture = Picture WHERE p.Podcast_Id = PodcastID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Podcast_Habilitar //
CREATE PROCEDURE SP_Backend_Podcast_Habilitar(IN Id INT, IN Visible BIT)
BEGIN
    UPDATE Podcast p SET p.Visible = Visible, p.FechaEdicion = NOW() WHERE p.Podcast_Id = Id AND p.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Podcast_Eliminar //
CREATE PROCEDURE SP_Backend_Podcast_Eliminar(IN Id INT)
BEGIN
    UPDATE Podcast p SET p.Activo = 0, p.FechaEdicion = NOW() WHERE p.Podcast_Id = Id AND p.Activo = 1;
END //

-- ---------- Episodios ----------
DROP PROCEDURE IF EXISTS SP_Backend_Episodio_Insert //
CREATE PROCEDURE SP_Backend_Episodio_Insert(IN IdPodcast INT, IN NumeroEpisodio INT, IN TituloES VARCHAR(250),
    IN TituloEN VARCHAR(250), IN Fecha DATETIME, IN Duracion INT, IN LinkSpotify VARCHAR(500), IN LinkITunes VARCHAR(500),
    IN UsuarioAlta VARCHAR(50), IN Picture VARCHAR(250), IN PictureDescription VARCHAR(500),
    IN PracticeAreas VARCHAR(500), IN Profesionales VARCHAR(500), OUT RetParam INT)
BEGIN
    INSERT INTO episodioPodcast (Podcast_Id, Numero, Titulo_es, Titulo_en, Fecha, Duracion, Link_Spotify, Link_ITunes,
        Picture, Picture_description, AreasPracticas, Autores, Activo, FechaAlta, UsuarioAlta)
    VALUES (IdPodcast, NumeroEpisodio, TituloES, TituloEN, Fecha, Duracion, LinkSpotify, LinkITunes,
        Picture, PictureDescription, PracticeAreas, Profesionales, 1, NOW(), UsuarioAlta);
    SET RetParam = LAST_INSERT_ID();
    SELECT RetParam;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Episodio_Update //
CREATE PROCEDURE SP_Backend_Episodio_Update(IN IdEpisodio INT, IN NumeroEpisodio INT, IN TituloES VARCHAR(250),
    IN TituloEN VARCHAR(250), IN Fecha DATETIME, IN Duracion INT, IN LinkSpotify VARCHAR(500), IN LinkITunes VARCHAR(500),
    IN UsuarioEdicion VARCHAR(50), IN Picture VARCHAR(250), IN PictureDescription VARCHAR(500),
    IN PracticeAreas VARCHAR(500), IN Profesionales VARCHAR(500))
BEGIN
    UPDATE episodioPodcast e SET e.Numero = NumeroEpisodio, e.Titulo_es = TituloES, e.Titulo_en = TituloEN, e.Fecha = Fecha,
        e.Duracion = Duracion, e.Link_Spotify = LinkSpotify, e.Link_ITunes = LinkITunes, e.Picture = Picture,
        e.Picture_description = PictureDescription, e.AreasPracticas = PracticeAreas, e.Autores = Profesionales,
        e.UsuarioEdicion = UsuarioEdicion, e.FechaEdicion = NOW()
    WHERE e.Episodio_Id = IdEpisodio AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Episodio_GetEpisodios //
CREATE PROCEDURE SP_Backend_Episodio_GetEpisodios(IN IdPodcast INT)
BEGIN
    SELECT e.Episodio_Id, e.Podcast_Id, e.Numero, e.Titulo_es, e.Titulo_en, DATE_FORMAT(e.Fecha, '%Y-%m-%d') AS Fecha,
        e.Duracion, e.Link_Spotify, e.Link_ITunes, e.Picture, e.Picture_description, e.AreasPracticas, e.Autores, e.Activo
    FROM episodioPodcast e WHERE e.Podcast_Id = IdPodcast AND e.Activo = 1 ORDER BY e.Numero;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Episodio_Get //
CREATE PROCEDURE SP_Backend_Episodio_Get(IN IdEpisodio INT)
BEGIN
    SELECT e.Episodio_Id, e.Podcast_Id, e.Numero, e.Titulo_es, e.Titulo_en, DATE_FORMAT(e.Fecha, '%Y-%m-%d') AS Fecha,
        e.Duracion, e.Link_Spotify, e.Link_ITunes, e.Picture, e.Picture_description, e.AreasPracticas, e.Autores, e.Activo
    FROM episodioPodcast e WHERE e.Episodio_Id = IdEpisodio AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Episodio_Eliminar //
CREATE PROCEDURE SP_Backend_Episodio_Eliminar(IN IdEpisodio INT)
BEGIN
    UPDATE episodioPodcast e SET e.Activo = 0, e.FechaEdicion = NOW() WHERE e.Episodio_Id = IdEpisodio AND e.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Episodio_Picture_Normalizar //
CREATE PROCEDURE SP_Backend_Episodio_Picture_Normalizar(IN EpisodioID INT, IN Picture VARCHAR(250))
BEGIN
    UPDATE episodioPodcast e SET e.Picture = Picture WHERE e.Episodio_Id = EpisodioID;
END //

-- ---------- Newsletters (parámetros = propiedades de NewslettersAltaDTO) ----------
DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_GetGrillaNewsletters //
CREATE PROCEDURE SP_Backend_Newsletters_GetGrillaNewsletters()
BEGIN
    SELECT n.Id, n.Title, a.name_es AS Area, DATE_FORMAT(n.`Date`, '%Y-%m-%d') AS `Date`, n.Image, n.Visible
    FROM newsletters n LEFT JOIN profesionals_practicearea a ON a.id = n.IdArea
    WHERE n.Activo = 1 ORDER BY n.`Date` DESC, n.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_GetById //
CREATE PROCEDURE SP_Backend_Newsletters_GetById(IN Id INT)
BEGIN
    SELECT n.Id, n.Title, n.IdArea, DATE_FORMAT(n.`Date`, '%Y-%m-%d') AS `Date`, n.Link, n.Image
    FROM newsletters n WHERE n.Id = Id AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_GetComboArea //
CREATE PROCEDURE SP_Backend_Newsletters_GetComboArea()
BEGIN
    SELECT a.id AS Id, a.name_es AS Descripcion FROM profesionals_practicearea a WHERE a.Activo = 1 ORDER BY a.name_es;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_CreateNewsletter //
CREATE PROCEDURE SP_Backend_Newsletters_CreateNewsletter(IN Title VARCHAR(250), IN IdArea INT, IN `Date` DATE,
    IN Link VARCHAR(500), IN Image VARCHAR(250), IN `User` VARCHAR(50), OUT RetParam INT)
BEGIN
    INSERT INTO newsletters (Title, IdArea, `Date`, Link, Image, Visible, Activo, FechaAlta, UsuarioAlta)
    VALUES (Title, IdArea, `Date`, Link, Image, 1, 1, NOW(), `User`);
    SET RetParam = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_EditNewsletter //
CREATE PROCEDURE SP_Backend_Newsletters_EditNewsletter(IN Id INT, IN Title VARCHAR(250), IN IdArea INT, IN `Date` DATE,
    IN Link VARCHAR(500), IN Image VARCHAR(250), IN `User` VARCHAR(50))
BEGIN
    UPDATE newsletters n SET n.Title = Title, n.IdArea = IdArea, n.`Date` = `Date`, n.Link = Link, n.Image = Image,
        n.UsuarioEdicion = `User`, n.FechaEdicion = NOW()
    WHERE n.Id = Id AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_SetVisible //
CREATE PROCEDURE SP_Backend_Newsletters_SetVisible(IN Id INT, IN State INT)
BEGIN
    UPDATE newsletters n SET n.Visible = State, n.FechaEdicion = NOW() WHERE n.Id = Id AND n.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_SetImageName //
CREATE PROCEDURE SP_Backend_Newsletters_SetImageName(IN Id INT, IN newName VARCHAR(250))
BEGIN
    UPDATE newsletters n SET n.Image = newName WHERE n.Id = Id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Newsletters_DeleteById //
CREATE PROCEDURE SP_Backend_Newsletters_DeleteById(IN Id INT)
BEGIN
    UPDATE newsletters n SET n.Activo = 0, n.FechaEdicion = NOW() WHERE n.Id = Id AND n.Activo = 1;
END //

DELIMITER ;
