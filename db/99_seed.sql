-- Primer usuario del back office (README da su login).
INSERT INTO Usuarios (Nombre, Apellido, Usuario, Clave, Email, EsAdmin, Activo, FechaAlta, UsuarioAlta)
SELECT 'Administrador', 'Back Office', 'admin', 'admin123', 'admin@localhost', 1, 1, NOW(), 'seed'
WHERE NOT EXISTS (SELECT 1 FROM Usuarios WHERE Usuario = 'admin');

-- Dos áreas y dos profesionales de ejemplo, para que los combos de las secciones tengan opciones.
INSERT INTO profesionals_practicearea (name, name_es, name_en, slug, Activo, FechaAlta, UsuarioAlta)
SELECT 'Corporate', 'Societario', 'Corporate', 'societario', 1, NOW(), 'seed'
WHERE NOT EXISTS (SELECT 1 FROM profesionals_practicearea WHERE slug = 'societario');
INSERT INTO profesionals_practicearea (name, name_es, name_en, slug, Activo, FechaAlta, UsuarioAlta)
SELECT 'Tax', 'Impuestos', 'Tax', 'impuestos', 1, NOW(), 'seed'
WHERE NOT EXISTS (SELECT 1 FROM profesionals_practicearea WHERE slug = 'impuestos');
INSERT INTO profesionals_profesional (visible, first_name, last_name, kind, email, phone, gender, initials, slug, Activo, FechaAlta, UsuarioAlta)
SELECT 1, 'María', 'López', 'partner', 'mlopez@example.com', '4000-0001', 'F', 'MLO', 'maria-lopez', 1, NOW(), 'seed'
WHERE NOT EXISTS (SELECT 1 FROM profesionals_profesional WHERE initials = 'MLO');
INSERT INTO profesionals_profesional (visible, first_name, last_name, kind, email, phone, gender, initials, slug, Activo, FechaAlta, UsuarioAlta)
SELECT 1, 'Juan', 'Pérez', 'associated', 'jperez@example.com', '4000-0002', 'M', 'JPE', 'juan-perez', 1, NOW(), 'seed'
WHERE NOT EXISTS (SELECT 1 FROM profesionals_profesional WHERE initials = 'JPE');
