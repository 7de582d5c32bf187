-- Textos del sitio (website_sitemisc, una fila: id 1) y vínculos internacionales (website_vinculo y sus tipos).
-- VariosDAL, VariosBLL (lecturas por BaseBLL), VinculosInternacionalesDAL/BLL.
CREATE TABLE IF NOT EXISTS website_sitemisc (
    id INT AUTO_INCREMENT PRIMARY KEY,
    contact_mails TEXT NULL,
    video VARCHAR(255) NULL,
    work_at_tordevik_text_es TEXT NULL, work_at_tordevik_text_en TEXT NULL,
    jovenes_es TEXT NULL, jovenes_en TEXT NULL,
    company_profile_es TEXT NULL, company_profile_en TEXT NULL,
    probono_es TEXT NULL, probono_en TEXT NULL,
    doing_business_txt_es TEXT NULL, doing_business_txt_en TEXT NULL,
    doing_business_pdf_es VARCHAR(100) NULL, doing_business_pdf_en VARCHAR(100) NULL,
    brochure_es VARCHAR(100) NULL, brochure_en VARCHAR(100) NULL,
    brochure_txt_es TEXT NULL, brochure_txt_en TEXT NULL,
    panel_contacto_es VARCHAR(255) NULL, panel_contacto_en VARCHAR(255) NULL,
    panel_institucional_es VARCHAR(255) NULL, panel_institucional_en VARCHAR(255) NULL,
    panel_profesionales_es VARCHAR(255) NULL, panel_profesionales_en VARCHAR(255) NULL,
    panel_areas_es VARCHAR(255) NULL, panel_areas_en VARCHAR(255) NULL,
    panel_publicaciones_es VARCHAR(255) NULL, panel_publicaciones_en VARCHAR(255) NULL,
    panel_novedades_es VARCHAR(255) NULL, panel_novedades_en VARCHAR(255) NULL,
    panel_oportunidades_es VARCHAR(255) NULL, panel_oportunidades_en VARCHAR(255) NULL,
    panel_buscador_es VARCHAR(255) NULL, panel_buscador_en VARCHAR(255) NULL,
    panel_gallery_es VARCHAR(255) NULL, panel_gallery_en VARCHAR(255) NULL,
    panel_mapsite_es VARCHAR(255) NULL, panel_mapsite_en VARCHAR(255) NULL,
    legal_es TEXT NULL, legal_en TEXT NULL,
    Historia_es TEXT NULL, Historia_en TEXT NULL,
    meta_title_es_home VARCHAR(250) NULL, meta_title_en_home VARCHAR(250) NULL,
    meta_description_es_home TEXT NULL, meta_description_en_home TEXT NULL,
    Activo BIT NOT NULL DEFAULT 1,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

INSERT INTO website_sitemisc (id, Activo, FechaAlta, UsuarioAlta)
SELECT 1, 1, NOW(), 'admin' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM website_sitemisc WHERE id = 1);

CREATE TABLE IF NOT EXISTS website_vinculo_kind (
    Id INT PRIMARY KEY,
    Descripcion VARCHAR(100) NOT NULL
);

INSERT INTO website_vinculo_kind (Id, Descripcion)
SELECT 1, 'Alianza internacional' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM website_vinculo_kind WHERE Id = 1);
INSERT INTO website_vinculo_kind (Id, Descripcion)
SELECT 2, 'Red de firmas' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM website_vinculo_kind WHERE Id = 2);

CREATE TABLE IF NOT EXISTS website_vinculo (
    id INT AUTO_INCREMENT PRIMARY KEY,
    description_es TEXT NULL, title_es VARCHAR(50) NULL,
    description TEXT NULL, description_en TEXT NULL,
    title VARCHAR(50) NULL, title_en VARCHAR(50) NULL, title_pt VARCHAR(50) NULL,
    image VARCHAR(100) NULL,
    Activo BIT NOT NULL DEFAULT 1,
    kind INT NULL,
    view_order INT NULL,
    FechaAlta DATETIME NULL, FechaEdicion DATETIME NULL, UsuarioAlta VARCHAR(50) NULL, UsuarioEdicion VARCHAR(50) NULL
);

DELIMITER //

-- Varios: alta, edición y baja de filas (la pantalla usa siempre la fila 1).
DROP PROCEDURE IF EXISTS SP_Backend_Varios_Insert //
CREATE PROCEDURE SP_Backend_Varios_Insert(IN UsuarioAlta VARCHAR(50), OUT Identity INT)
BEGIN
    INSERT INTO website_sitemisc (Activo, FechaAlta, UsuarioAlta) VALUES (1, NOW(), UsuarioAlta);
    SET Identity = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Update //
CREATE PROCEDURE SP_Backend_Varios_Update(IN id INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = id AND x.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_DeleteByID //
CREATE PROCEDURE SP_Backend_Varios_DeleteByID(IN id INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.Activo = 0, x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = id AND x.Activo = 1;
END //

-- Solapas: sin id, escriben la única fila (1).
DROP PROCEDURE IF EXISTS SP_Backend_Varios_Contacto_Update //
CREATE PROCEDURE SP_Backend_Varios_Contacto_Update(IN contact_mails TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.contact_mails = contact_mails, x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Oportunidades_Update //
CREATE PROCEDURE SP_Backend_Varios_Oportunidades_Update(IN jovenes_es TEXT, IN jovenes_en TEXT,
    IN work_at_tordevik_text_es TEXT, IN work_at_tordevik_text_en TEXT, IN video VARCHAR(255), IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.jovenes_es = jovenes_es, x.jovenes_en = jovenes_en,
        x.work_at_tordevik_text_es = work_at_tordevik_text_es, x.work_at_tordevik_text_en = work_at_tordevik_text_en,
        x.video = video, x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Probono_Update //
CREATE PROCEDURE SP_Backend_Varios_Probono_Update(IN probono_es TEXT, IN probono_en TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.probono_es = probono_es, x.probono_en = probono_en,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_DoingBusiness_Update //
CREATE PROCEDURE SP_Backend_Varios_DoingBusiness_Update(IN doing_business_pdf_en VARCHAR(100), IN doing_business_pdf_es VARCHAR(100),
    IN doing_business_txt_en TEXT, IN doing_business_txt_es TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.doing_business_pdf_en = doing_business_pdf_en, x.doing_business_pdf_es = doing_business_pdf_es,
        x.doing_business_txt_en = doing_business_txt_en, x.doing_business_txt_es = doing_business_txt_es,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Brochure_Update //
CREATE PROCEDURE SP_Backend_Varios_Brochure_Update(IN brochure_en VARCHAR(100), IN brochure_es VARCHAR(100),
    IN brochure_txt_en TEXT, IN brochure_txt_es TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.brochure_en = brochure_en, x.brochure_es = brochure_es,
        x.brochure_txt_en = brochure_txt_en, x.brochure_txt_es = brochure_txt_es,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Paneles_Update //
CREATE PROCEDURE SP_Backend_Varios_Paneles_Update(
    IN panel_areas_en VARCHAR(255), IN panel_areas_es VARCHAR(255), IN panel_buscador_en VARCHAR(255), IN panel_buscador_es VARCHAR(255),
    IN panel_contacto_en VARCHAR(255), IN panel_contacto_es VARCHAR(255), IN panel_gallery_en VARCHAR(255), IN panel_gallery_es VARCHAR(255),
    IN panel_institucional_en VARCHAR(255), IN panel_institucional_es VARCHAR(255), IN panel_mapsite_en VARCHAR(255), IN panel_mapsite_es VARCHAR(255),
    IN panel_novedades_en VARCHAR(255), IN panel_novedades_es VARCHAR(255), IN panel_oportunidades_en VARCHAR(255), IN panel_oportunidades_es VARCHAR(255),
    IN panel_profesionales_en VARCHAR(255), IN panel_profesionales_es VARCHAR(255), IN panel_publicaciones_en VARCHAR(255), IN panel_publicaciones_es VARCHAR(255),
    IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.panel_areas_en = panel_areas_en, x.panel_areas_es = panel_areas_es,
        x.panel_buscador_en = panel_buscador_en, x.panel_buscador_es = panel_buscador_es,
        x.panel_contacto_en = panel_contacto_en, x.panel_contacto_es = panel_contacto_es,
        x.panel_gallery_en = panel_gallery_en, x.panel_gallery_es = panel_gallery_es,
        x.panel_institucional_en = panel_institucional_en, x.panel_institucional_es = panel_institucional_es,
        x.panel_mapsite_en = panel_mapsite_en, x.panel_mapsite_es = panel_mapsite_es,
        x.panel_novedades_en = panel_novedades_en, x.panel_novedades_es = panel_novedades_es,
        x.panel_oportunidades_en = panel_oportunidades_en, x.panel_oportunidades_es = panel_oportunidades_es,
        x.panel_profesionales_en = panel_profesionales_en, x.panel_profesionales_es = panel_profesionales_es,
        x.panel_publicaciones_en = panel_publicaciones_en, x.panel_publicaciones_es = panel_publicaciones_es,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_AvisoLegal_Update //
CREATE PROCEDURE SP_Backend_Varios_AvisoLegal_Update(IN legal_en TEXT, IN legal_es TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.legal_en = legal_en, x.legal_es = legal_es,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_PerfilDeEstudio_Update //
CREATE PROCEDURE SP_Backend_Varios_PerfilDeEstudio_Update(IN company_profile_en TEXT, IN company_profile_es TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.company_profile_en = company_profile_en, x.company_profile_es = company_profile_es,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Historia_Update //
CREATE PROCEDURE SP_Backend_Varios_Historia_Update(IN Historia_es TEXT, IN Historia_en TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.Historia_es = Historia_es, x.Historia_en = Historia_en,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_TextosMeta_Update //
CREATE PROCEDURE SP_Backend_Varios_TextosMeta_Update(IN meta_title_es_home VARCHAR(250), IN meta_title_en_home VARCHAR(250),
    IN meta_description_es_home TEXT, IN meta_description_en_home TEXT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_sitemisc x SET x.meta_title_es_home = meta_title_es_home, x.meta_title_en_home = meta_title_en_home,
        x.meta_description_es_home = meta_description_es_home, x.meta_description_en_home = meta_description_en_home,
        x.UsuarioEdicion = UsuarioEdicion, x.FechaEdicion = NOW()
    WHERE x.id = 1;
END //

-- Archivos subidos: nombre guardado por id.
DROP PROCEDURE IF EXISTS SP_Backend_Varios_DoingBusiness_PDFEs_Normalizar //
CREATE PROCEDURE SP_Backend_Varios_DoingBusiness_PDFEs_Normalizar(IN ID INT, IN PDFEs VARCHAR(100))
BEGIN
    UPDATE website_sitemisc x SET x.doing_business_pdf_es = PDFEs WHERE x.id = ID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_DoingBusiness_PDFEn_Normalizar //
CREATE PROCEDURE SP_Backend_Varios_DoingBusiness_PDFEn_Normalizar(IN ID INT, IN PDFEn VARCHAR(100))
BEGIN
    UPDATE website_sitemisc x SET x.doing_business_pdf_en = PDFEn WHERE x.id = ID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Brochure_ArchivoEs_Normalizar //
CREATE PROCEDURE SP_Backend_Varios_Brochure_ArchivoEs_Normalizar(IN ID INT, IN ArchivoEs VARCHAR(100))
BEGIN
    UPDATE website_sitemisc x SET x.brochure_es = ArchivoEs WHERE x.id = ID;
END //

DROP PROCEDURE IF EXISTS SP_Backend_Varios_Brochure_ArchivoEn_Normalizar //
CREATE PROCEDURE SP_Backend_Varios_Brochure_ArchivoEn_Normalizar(IN ID INT, IN ArchivoEn VARCHAR(100))
BEGIN
    UPDATE website_sitemisc x SET x.brochure_en = ArchivoEn WHERE x.id = ID;
END //

-- Vínculos internacionales.
DROP PROCEDURE IF EXISTS SP_Backend_VinculosInternacionales_GetGrillaVinculos //
CREATE PROCEDURE SP_Backend_VinculosInternacionales_GetGrillaVinculos()
BEGIN
    SELECT v.id, v.description_es, v.title_es, v.description, v.description_en, v.title, v.title_en, v.title_pt, v.image,
        v.Activo, v.kind, v.view_order, v.FechaAlta, v.FechaEdicion, v.UsuarioAlta, v.UsuarioEdicion, k.Descripcion AS Tipo
    FROM website_vinculo v LEFT JOIN website_vinculo_kind k ON k.Id = v.kind
    WHERE v.Activo = 1 ORDER BY v.view_order, v.id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_VinculosInternacionales_GetComboVinculos //
CREATE PROCEDURE SP_Backend_VinculosInternacionales_GetComboVinculos()
BEGIN
    SELECT k.Id, k.Descripcion FROM website_vinculo_kind k ORDER BY k.Id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_VinculosInternacionales_Insert //
CREATE PROCEDURE SP_Backend_VinculosInternacionales_Insert(IN description_es TEXT, IN title_es VARCHAR(50), IN description_en TEXT,
    IN title_en VARCHAR(50), IN image VARCHAR(100), IN UsuarioAlta VARCHAR(50), IN tipovinculo INT, IN orden INT, OUT Identity INT)
BEGIN
    INSERT INTO website_vinculo (description_es, title_es, description_en, title_en, image, kind, view_order, Activo, FechaAlta, UsuarioAlta)
    VALUES (description_es, title_es, description_en, title_en, image, tipovinculo, orden, 1, NOW(), UsuarioAlta);
    SET Identity = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS SP_Backend_VinculosInternacionales_Update //
CREATE PROCEDURE SP_Backend_VinculosInternacionales_Update(IN id INT, IN description_es TEXT, IN title_es VARCHAR(50), IN description_en TEXT,
    IN title_en VARCHAR(50), IN image VARCHAR(100), IN UsuarioEdicion VARCHAR(50), IN tipovinculo INT, IN orden INT)
BEGIN
    UPDATE website_vinculo v SET v.description_es = description_es, v.title_es = title_es, v.description_en = description_en,
        v.title_en = title_en, v.image = image, v.kind = tipovinculo, v.view_order = orden,
        v.UsuarioEdicion = UsuarioEdicion, v.FechaEdicion = NOW()
    WHERE v.id = id AND v.Activo = 1;
END //

DROP PROCEDURE IF EXISTS SP_Backend_VinculosInternacionales_Normalizar //
CREATE PROCEDURE SP_Backend_VinculosInternacionales_Normalizar(IN id INT, IN image VARCHAR(100))
BEGIN
    UPDATE website_vinculo v SET v.image = image WHERE v.id = id;
END //

DROP PROCEDURE IF EXISTS SP_Backend_VinculosInternacionales_DeleteByID //
CREATE PROCEDURE SP_Backend_VinculosInternacionales_DeleteByID(IN id INT, IN UsuarioEdicion VARCHAR(50))
BEGIN
    UPDATE website_vinculo v SET v.Activo = 0, v.UsuarioEdicion = UsuarioEdicion, v.FechaEdicion = NOW()
    WHERE v.id = id AND v.Activo = 1;
END //

DELIMITER ;
