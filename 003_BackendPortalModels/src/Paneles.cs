/*
 * Maps the panel text fields of the website_sitemisc table onto a Varios subtype. There is one
 * Spanish and one English column for each of the contact, institutional, professionals, areas,
 * publications, news, opportunities, search, gallery and site map panels. Validation caps every
 * field at 255 characters and requires none, so a null or empty panel passes. In this class only
 * the two news panels carry AllowHtml, so MVC binding accepts markup there alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    [Serializable]
    [Table(Name = "website_sitemisc")]
    public class Paneles : Varios
    {
        /// <summary>
        /// StringLength counts characters, not bytes, so a 255-character text with accented letters
        /// still passes however many bytes it takes.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Paneles Contacto (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_contacto_es")]
        public string panel_contacto_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Contacto (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_contacto_en")]
        public string panel_contacto_en { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Institucional (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_institucional_es")]
        public string panel_institucional_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Institucional (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_institucional_en")]
        public string panel_institucional_en { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Profesionales (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_profesionales_es")]
        public string panel_profesionales_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Profesionales (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_profesionales_en")]
        public string panel_profesionales_en { get; set; }

        /// <summary>
        /// Column names follow the pattern panel_&lt;name&gt;_&lt;language&gt;, such as
        /// panel_areas_es, while the error messages use display names such as Paneles Áreas (es).
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Paneles Áreas (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_areas_es")]
        public string panel_areas_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Áreas (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_areas_en")]
        public string panel_areas_en { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Publicaciones (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_publicaciones_es")]
        public string panel_publicaciones_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Paneles Publicaciones (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_publicaciones_en")]
        public string panel_publicaciones_en { get; set; }

        /// <summary>
        /// AllowHtml lets this field bind markup, and the 255 cap counts the raw HTML, tags
        /// included. A 20-character text wrapped in a 30-character link tag uses 50 of the 255.
        /// </summary>
        [AllowHtml]
        [StringLength(255, ErrorMessage = "El campo Novedades (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_novedades_es")]
        public string panel_novedades_es { get; set; }

        /// <summary>
        /// Same rule as the Spanish news panel: markup is accepted and counted toward the
        /// 255-character cap.
        /// </summary>
        [AllowHtml]
        [StringLength(255, ErrorMessage = "El campo Novedades (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_novedades_en")]
        public string panel_novedades_en { get; set; }

        /// <summary>
        /// Plain-text panel: without AllowHtml, markup posted here is not accepted by MVC binding.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Oportunidades (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_oportunidades_es")]
        public string panel_oportunidades_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Oportunidades (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_oportunidades_en")]
        public string panel_oportunidades_en { get; set; }

        [StringLength(255, ErrorMessage = "El campo Buscador (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_buscador_es")]
        public string panel_buscador_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Buscador (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_buscador_en")]
        public string panel_buscador_en { get; set; }

        /// <summary>
        /// The gallery and site map columns use English words, panel_gallery and panel_mapsite,
        /// while most other panels use Spanish ones.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Galería (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_gallery_es")]
        public string panel_gallery_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Galería (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_gallery_en")]
        public string panel_gallery_en { get; set; }

        [StringLength(255, ErrorMessage = "El campo Mapa de Sitio (es) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_mapsite_es")]
        public string panel_mapsite_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Mapa de Sitio (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "panel_mapsite_en")]
        public string panel_mapsite_en { get; set; }
    }
}
