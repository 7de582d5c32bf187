/*
 * Maps one row of the Podcast table with bilingual titles, a picture, metadata, a slug, flags and
 * creation and edit fields. Validation requires both titles and the picture; no field has a length
 * limit here. Several property names differ from their columns, such as Id from Podcast_Id. Alias
 * and Selection read the Column names, so they see Podcast_Id rather than Id.
 */
using BackendPortal.Models.CustomAttributes;
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web.Mvc;

namespace BackendPortal.Models {
    [Table(Name = "Podcast")]
    public class Podcast {
        /// <summary>
        /// The key column is Podcast_Id, not id as in the other models.
        /// </summary>
        [Column(Name = "Podcast_Id")]
        public int Id { get; set; }


        [Column(Name = "Titulo_es")]
        [Required(ErrorMessage = "El Titulo es obligatorio")]
        public string Titulo_es { get; set; }

        [Column(Name = "Titulo_en")]
        [Required(ErrorMessage = "El Titulo es obligatorio")]
        public string Titulo_en { get; set; }

        [Column(Name = "Picture")]
        [Required(ErrorMessage = "La imagen es requerida")]
        public string Picture { get; set; }

        [Column(Name = "Picture_description")]
        public string PictureDescription { get; set; }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        [Column(Name = "Visible")]
        public bool Visible { get; set; }

        [Column(Name = "Meta_Title_es")]
        public string MetaTitle_es { get; set; }

        [Column(Name = "Meta_Title_en")]
        public string MetaTitle_en { get; set; }

        [Column(Name = "Meta_descripcion_es")]
        [AllowHtml]
        public string MetaDescription_es { get; set; }

        [Column(Name = "Meta_descripcion_en")]
        [AllowHtml]
        public string MetaDescription_en { get; set; }

        [Column(Name = "Slug")]
        public string Slug { get; set; }

        /// <summary>
        /// Unlike the Audit-based models, Podcast holds its own creation and edit fields. Being
        /// non-nullable DateTime, an unset value is DateTime.MinValue.
        /// </summary>
        [Column(Name="FechaAlta")]
        public DateTime FechaAlta { get; set; }

        [Column(Name="FechaEdicion")]
        public DateTime FechaEdicion { get; set; }

        [Column(Name="UsuarioAlta")]
        public string UsuarioAlta { get; set; }

        [Column(Name="UsuarioEdicion")]
        public string UsuarioEdicion { get; set; }


    }
}
