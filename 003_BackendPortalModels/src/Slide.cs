/*
 * Maps a row of website_slide for LINQ to SQL: display order, section, image, panel color,
 * bilingual title and HTML header, and a link. Every other Table-mapped model here derives from
 * Audit directly or through Varios, but Slide does not. Instead it declares UsuarioAlta,
 * UsuarioEdicion, FechaAlta, FechaEdicion and Activo itself.
 */
using System;
using System.Data.Linq.Mapping;
using System.Web;

namespace BackendPortal.Models
{
    [Table(Name = "website_slide")]
    public class Slide
    {
        #region Columnas BD
        [Column(Name = "id")]
        public int id { get; set; }

        /// <summary>
        /// Range lets 0 through Int32.MaxValue pass, so 0 is accepted and -1 is rejected.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Orden es obligatorio.")]
        [System.ComponentModel.DataAnnotations.Range(0, Int32.MaxValue, ErrorMessage = "El campo Orden debe ser positivo")]
        [Column(Name = "Orden")]
        public int Orden { get; set; }

        /// <summary>
        /// section_name must be non-blank and at most 50 characters long.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Sección es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Sección no debe tener más de 50 caracteres.")]
        [Column(Name = "section_name")]
        public string section_name { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo Imágen no debe tener más de 100 caracteres.")]
        [Column(Name = "image")]
        public string image { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Panel Color no debe tener más de 50 caracteres.")]
        [Column(Name = "panel_color")]
        public string panel_color { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(500, ErrorMessage = "El campo Título (en) no debe tener más de 500 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(500, ErrorMessage = "El campo Título (es) no debe tener más de 500 caracteres.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        /// <summary>
        /// AllowHtml lets both headers receive markup through model binding, while the titles have
        /// no such attribute and are capped at 500 characters.
        /// </summary>
        [System.Web.Mvc.AllowHtml]
        [Column(Name = "header_en")]
        public string header_en { get; set; }

        [System.Web.Mvc.AllowHtml]
        [Column(Name = "header_es")]
        public string header_es { get; set; }

        /// <summary>
        /// link is optional and may hold up to 255 characters.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "El campo Link no debe tener más de 255 caracteres.")]
        [Column(Name = "link")]
        public string link { get; set; }

        /// <summary>
        /// The user columns are plain strings with no validation attributes.
        /// </summary>
        [Column(Name = "UsuarioAlta")]
        public String UsuarioAlta { get; set; }
        [Column(Name = "UsuarioEdicion")]
        public String UsuarioEdicion { get; set; }
        /// <summary>
        /// FechaAlta and FechaEdicion are non-nullable DateTime values, so an unset one holds
        /// DateTime.MinValue.
        /// </summary>
        [Column(Name = "FechaAlta")]
        public DateTime FechaAlta { get; set; }
        [Column(Name = "FechaEdicion")]
        public DateTime FechaEdicion { get; set; }
        [Column(Name = "Activo")]
        public Boolean Activo { get; set; }

        #endregion
    }
}
