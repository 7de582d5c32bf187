-- Primer usuario del back office (README da su login).
INSERT INTO Usuarios (Nombre, Apellido, Usuario, Clave, Email, EsAdmin, Activo, FechaAlta, UsuarioAlta)
SELECT 'Administrador', 'Back Office', 'admin', 'admin123', 'admin@localhost', 1, 1, NOW(), 'seed'
WHERE NOT EXISTS (SELECT 1 FROM Usuarios WHERE Usuario = 'admin');
