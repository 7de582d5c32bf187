-- Usuarios del back office (UsuariosDAL, GeneralDAL, UsuariosBLL por BaseBLL).
CREATE TABLE IF NOT EXISTS Usuarios (
    idUsuario INT AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(50) NOT NULL,
    Apellido VARCHAR(50) NOT NULL,
    Usuario VARCHAR(30) NOT NULL,
    Clave VARCHAR(20) NOT NULL,
    Email VARCHAR(150) NOT NULL,
    EsAdmin BIT NOT NULL DEFAULT 0,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL,
    FechaEdicion DATETIME NULL,
    UsuarioAlta VARCHAR(50) NULL,
    UsuarioEdicion VARCHAR(50) NULL
);

DELIMITER //

DROP PROCEDURE IF EXISTS SP_Backend_Usuario_ComprobarCredenciales //
CREATE PROCEDURE SP_Backend_Usuario_ComprobarCredenciales(IN Usuario VARCHAR(30), IN Clave VARCHAR(20))
BEGIN
    SELECT CAST(COUNT(*) > 0 AS INT) FROM Usuarios u
    WHERE u.Usuario = Usuario AND BINARY u.Clave = BINARY Clave AND u.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Usuarios_Insert //
CREATE PROCEDURE SP_Backend_Usuarios_Insert(IN Nombre VARCHAR(50), IN Apellido VARCHAR(50), IN Email VARCHAR(150),
    IN Usuario VARCHAR(30), IN Clave VARCHAR(20), IN EsAdmin BIT, IN UsuarioAlta VARCHAR(50), OUT Identity INT)
BEGIN
    INSERT INTO Usuarios (Nombre, Apellido, Email, Usuario, Clave, EsAdmin, Activo, FechaAlta, UsuarioAlta)
    VALUES (Nombre, Apellido, Email, Usuario, Clave, EsAdmin, 1, NOW(), UsuarioAlta);
    SET Identity = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Usuarios_Update //
CREATE PROCEDURE SP_Backend_Usuarios_Update(IN idUsuario INT, IN Nombre VARCHAR(50), IN Apellido VARCHAR(50), IN Email VARCHAR(150),
    IN Usuario VARCHAR(30), IN Clave VARCHAR(20), IN EsAdmin BIT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE Usuarios u SET u.Nombre = Nombre, u.Apellido = Apellido, u.Email = Email, u.Usuario = Usuario, u.Clave = Clave,
        u.EsAdmin = EsAdmin, u.UsuarioEdicion = UsuarioEdicion, u.FechaEdicion = NOW()
    WHERE u.idUsuario = idUsuario;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Usuarios_DeleteByID //
CREATE PROCEDURE SP_Backend_Usuarios_DeleteByID(IN idUsuario INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE Usuarios u SET u.Activo = 0, u.UsuarioEdicion = UsuarioEdicion, u.FechaEdicion = NOW()
    WHERE u.idUsuario = idUsuario;
END //

DELIMITER ;
