-- Listas que llena el sitio público: contactos, suscripciones y registraciones (online_users), shares y búsquedas.
-- ContactoDAL, SuscripcionesDAL, SharesDAL, BusquedasDAL. Filtros de fecha opcionales; FechaHasta incluye todo el día.
CREATE TABLE IF NOT EXISTS Control_Contactos (
    contacto_id INT AUTO_INCREMENT PRIMARY KEY,
    visitante_id INT NULL,
    Nombre VARCHAR(100) NULL, Apellido VARCHAR(100) NULL, Email VARCHAR(150) NULL, Telefono VARCHAR(50) NULL,
    Cargo VARCHAR(100) NULL, Empresa VARCHAR(150) NULL, Asunto VARCHAR(250) NULL, Comentario TEXT NULL,
    FechaAlta DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Suscripciones: filas con Fecha; registraciones: filas con FechaAltaDatos.
CREATE TABLE IF NOT EXISTS online_users (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NULL, Apellido VARCHAR(100) NULL, Email VARCHAR(150) NULL, Area VARCHAR(200) NULL,
    Fecha DATETIME NULL,
    FechaAltaDatos DATETIME NULL, FechaEdicionDatos DATETIME NULL,
    AceptacionPrivacidad BIT NOT NULL DEFAULT 0,
    Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS shares (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Areas VARCHAR(500) NULL, Titulo VARCHAR(300) NULL, Emisor VARCHAR(150) NULL, Receptor VARCHAR(150) NULL,
    Comentario TEXT NULL, Tipo VARCHAR(50) NULL,
    Fecha DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Activo BIT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS Control_Busquedas (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Pais VARCHAR(100) NULL, Texto VARCHAR(500) NULL, Email VARCHAR(150) NULL, Ip VARCHAR(45) NULL,
    FechaAlta DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //

DROP PROCEDURE IF EXISTS SP_Backend_Contacto_Get //
CREATE PROCEDURE SP_Backend_Contacto_Get(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT c.contacto_id, c.visitante_id, c.Nombre, c.Apellido, c.Email, c.Telefono, c.Cargo, c.Empresa, c.Asunto, c.Comentario,
        DATE_FORMAT(c.FechaAlta, '%Y-%m-%d') AS FechaAlta
    FROM Control_Contactos c
    WHERE (FechaDesde IS NULL OR c.FechaAlta >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR c.FechaAlta < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY c.FechaAlta DESC, c.contacto_id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Contacto_ExportacionCompleta_Get //
CREATE PROCEDURE SP_Backend_Contacto_ExportacionCompleta_Get(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT c.Nombre, c.Apellido, c.Email, c.Telefono, c.Cargo, c.Empresa, c.Asunto, c.Comentario,
        DATE_FORMAT(c.FechaAlta, '%Y-%m-%d %H:%i') AS Fecha
    FROM Control_Contactos c
    WHERE (FechaDesde IS NULL OR c.FechaAlta >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR c.FechaAlta < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY c.FechaAlta DESC, c.contacto_id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Suscripciones_GetSuscripciones //
CREATE PROCEDURE SP_Backend_Suscripciones_GetSuscripciones(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT u.Id, u.Nombre, u.Apellido, u.Email, u.Area, DATE_FORMAT(u.Fecha, '%Y-%m-%d') AS Fecha
    FROM online_users u
    WHERE u.Activo = 1 AND u.Fecha IS NOT NULL
      AND (FechaDesde IS NULL OR u.Fecha >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR u.Fecha < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY u.Fecha DESC, u.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Suscripciones_GetExcelContactsTemplate //
CREATE PROCEDURE SP_Backend_Suscripciones_GetExcelContactsTemplate(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT u.Nombre, u.Apellido, u.Email, u.Area, DATE_FORMAT(u.Fecha, '%Y-%m-%d') AS Fecha
    FROM online_users u
    WHERE u.Activo = 1 AND u.Fecha IS NOT NULL
      AND (FechaDesde IS NULL OR u.Fecha >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR u.Fecha < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY u.Fecha DESC, u.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Suscripciones_DeleteById //
CREATE PROCEDURE SP_Backend_Suscripciones_DeleteById(IN Id INT)
BEGIN
    UPDATE online_users u SET u.Activo = 0 WHERE u.Id = Id AND u.Activo = 1 AND u.Fecha IS NOT NULL;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Registraciones_GetRegistraciones //
CREATE PROCEDURE SP_Backend_Registraciones_GetRegistraciones(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT DATE_FORMAT(u.FechaAltaDatos, '%Y-%m-%d') AS FechaAltaDatos, u.Email,
        DATE_FORMAT(u.FechaEdicionDatos, '%Y-%m-%d') AS FechaEdicionDatos, u.AceptacionPrivacidad
    FROM online_users u
    WHERE u.Activo = 1 AND u.FechaAltaDatos IS NOT NULL
      AND (FechaDesde IS NULL OR u.FechaAltaDatos >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR u.FechaAltaDatos < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY u.FechaAltaDatos DESC, u.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Registraciones_GetExcelRegistracionesTemplate //
CREATE PROCEDURE SP_Backend_Registraciones_GetExcelRegistracionesTemplate(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT u.Email, DATE_FORMAT(u.FechaAltaDatos, '%Y-%m-%d') AS FechaAlta, DATE_FORMAT(u.FechaEdicionDatos, '%Y-%m-%d') AS FechaEdicion,
        IF(u.AceptacionPrivacidad = 1, 'Sí', 'No') AS AceptacionPrivacidad
    FROM online_users u
    WHERE u.Activo = 1 AND u.FechaAltaDatos IS NOT NULL
      AND (FechaDesde IS NULL OR u.FechaAltaDatos >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR u.FechaAltaDatos < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY u.FechaAltaDatos DESC, u.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Shares_GetSharesGrilla //
CREATE PROCEDURE SP_Backend_Shares_GetSharesGrilla(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT s.Id, s.Areas, s.Titulo, s.Emisor, s.Receptor, s.Comentario, s.Tipo, DATE_FORMAT(s.Fecha, '%Y-%m-%d') AS Fecha
    FROM shares s
    WHERE s.Activo = 1
      AND (FechaDesde IS NULL OR s.Fecha >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR s.Fecha < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY s.Fecha DESC, s.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Shares_GetExcelShares //
CREATE PROCEDURE SP_Backend_Shares_GetExcelShares(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT s.Titulo, s.Areas, s.Emisor, s.Receptor, s.Comentario, s.Tipo, DATE_FORMAT(s.Fecha, '%Y-%m-%d') AS Fecha
    FROM shares s
    WHERE s.Activo = 1
      AND (FechaDesde IS NULL OR s.Fecha >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR s.Fecha < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY s.Fecha DESC, s.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Shares_DeleteById //
CREATE PROCEDURE SP_Backend_Shares_DeleteById(IN Id INT)
BEGIN
    UPDATE shares s SET s.Activo = 0 WHERE s.Id = Id AND s.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Busquedas_Get //
CREATE PROCEDURE SP_Backend_Busquedas_Get(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT b.Pais, b.Texto, b.Email, DATE_FORMAT(b.FechaAlta, '%Y-%m-%d') AS FechaAlta, b.Ip
    FROM Control_Busquedas b
    WHERE (FechaDesde IS NULL OR b.FechaAlta >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR b.FechaAlta < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY b.FechaAlta DESC, b.Id DESC;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Busquedas_GetExcel //
CREATE PROCEDURE SP_Backend_Busquedas_GetExcel(IN FechaDesde DATETIME, IN FechaHasta DATETIME)
BEGIN
    SELECT b.Texto, b.Pais, b.Email, b.Ip, DATE_FORMAT(b.FechaAlta, '%Y-%m-%d %H:%i') AS Fecha
    FROM Control_Busquedas b
    WHERE (FechaDesde IS NULL OR b.FechaAlta >= DATE(FechaDesde))
      AND (FechaHasta IS NULL OR b.FechaAlta < DATE(FechaHasta) + INTERVAL 1 DAY)
    ORDER BY b.FechaAlta DESC, b.Id DESC;
END //

DELIMITER ;
