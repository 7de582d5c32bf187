-- Tablas que leen varias secciones: profesionales y áreas de práctica (las listas de ids se guardan como
-- texto separado por comas), y los combos comunes. Cada sección escribe sus propios procedimientos.
CREATE TABLE IF NOT EXISTS profesionals_practicearea (
    id INT AUTO_INCREMENT PRIMARY KEY,
    parent_id INT NULL,
    name VARCHAR(200) NULL, description TEXT NULL,
    name_en VARCHAR(200) NULL, Header_en TEXT NULL, description_en TEXT NULL,
    name_es VARCHAR(200) NULL, Header_es TEXT NULL, description_es TEXT NULL,
    name_pt VARCHAR(200) NULL, description_pt TEXT NULL,
    slug VARCHAR(250) NULL,
    Activo BIT NOT NULL DEFAULT 1,
    premio_es TEXT NULL, premio_en TEXT NULL,
    Responsables VARCHAR(500) NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS profesionals_profesional (
    id INT AUTO_INCREMENT PRIMARY KEY,
    visible INT NOT NULL DEFAULT 1,
    view_order INT NULL,
    LinkedIn VARCHAR(250) NULL, first_name VARCHAR(100) NULL, last_name VARCHAR(100) NULL, kind VARCHAR(20) NULL,
    cv TEXT NULL, academic TEXT NULL, picture VARCHAR(250) NULL, email VARCHAR(150) NULL, phone VARCHAR(50) NULL,
    current_position VARCHAR(200) NULL, current_position_en VARCHAR(200) NULL, current_position_pt VARCHAR(200) NULL,
    cv_en TEXT NULL, cv_pt TEXT NULL, cv_es TEXT NULL, current_position_es VARCHAR(200) NULL,
    vcard VARCHAR(250) NULL, gender VARCHAR(10) NULL, initials VARCHAR(20) NULL, slug VARCHAR(250) NULL,
    entry_date DATETIME NULL,
    Activo BIT NOT NULL DEFAULT 1,
    Cargo VARCHAR(200) NULL, Empresa VARCHAR(200) NULL, LinkPersonal VARCHAR(250) NULL,
    AreasPracticas VARCHAR(500) NULL, Idiomas VARCHAR(500) NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

DELIMITER //

DROP PROCEDURE IF EXISTS SP_Backend_AreaPractica_ComboAreasPracticas_Get //
CREATE PROCEDURE SP_Backend_AreaPractica_ComboAreasPracticas_Get()
BEGIN
    SELECT a.id AS Id, a.name_es AS Descripcion FROM profesionals_practicearea a WHERE a.Activo = 1 ORDER BY a.name_es;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Profesional_GetSpeakersCombo //
CREATE PROCEDURE SP_Backend_Profesional_GetSpeakersCombo()
BEGIN
    SELECT p.id AS Id, CONCAT(p.first_name, ' ', p.last_name) AS Descripcion
    FROM profesionals_profesional p WHERE p.Activo = 1 ORDER BY p.last_name, p.first_name;
END //

DELIMITER ;
