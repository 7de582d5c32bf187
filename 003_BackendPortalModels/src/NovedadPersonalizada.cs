/*
 * Holds a custom news entry with fields from Audit, bilingual titles, headers, links and metadata,
 * a picture with a description, a font color, flags and a publication date. Validation requires
 * both titles and the date. It caps lengths at 254 for titles, meta titles and picture, 255 for
 * links, and 50 for picture description and colorFuente. AllowHtml lets the headers and meta
 * descriptions carry markup.
 */
using BackendPortal.Models.CustomAttributes;
using BackendPortal.Models.Interfaces;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    public class NovedadPersonalizada : Audit
    {

        /// <summary>
        /// id is nullable here, unlike in Novedad, so it can be left unset.
        /// </summary>
        [Column(Name = "id")]
        public int? id { get; set; }


        [Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [StringLength(254, ErrorMessage = "El campo Título (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        [Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [StringLength(254, ErrorMessage = "El campo Título (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [AllowHtml]
        [Column(Name = "header_es")]
        public string header_es { get; set; }

        [AllowHtml]
        [Column(Name = "header_en")]
        public string header_en { get; set; }


        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "link_es")]
        public string link_es { get; set; }

        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "link_en")]
        public string link_en { get; set; }


        /// <summary>
        /// slug has no requirement or length limit in this model.
        /// </summary>
        [Column(Name = "slug")]
        public string slug { get; set; }


        [StringLength(254, ErrorMessage = "El campo Meta Título (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "meta_title_es")]
        public string meta_title_es { get; set; }

        [AllowHtml]
        [Column(Name = "meta_description_es")]
        public string meta_description_es { get; set; }

        [StringLength(254, ErrorMessage = "El campo Meta Título (en) no debe tener más de 254 caracteres.")]
        [Column(Name = "meta_title_en")]
        public string meta_title_en { get; set; }

        [AllowHtml]
        [Column(Name = "meta_description_en")]
        public string meta_description_en { get; set; }


        [StringLength(254, ErrorMessage = "El campo Foto no debe tener más de 100 caracteres.")]
        [Column(Name = "picture")]
        public string picture { get; set; }

        [StringLength(50, ErrorMessage = "El campo Descripción no debe tener más de 50 caracteres.")]
        [Column(Name = "picture_description")]
        public string picture_description { get; set; }


        [Column(Name = "Activo")]
        public bool Activo { get; set; }


        /// <summary>
        /// visible is a nullable int while Activo is a bool, so code reading visible must handle
        /// null.
        /// </summary>
        [Column(Name = "visible")]
        public int? visible { get; set; }


        [StringLength(50, ErrorMessage = "El campo Color de Titulo y Link no debe tener más de 50 caracteres.")]
        [Column(Name = "colorFuente")]
        public string colorFuente { get; set; }


        /// <summary>
        /// date is a string; Required rejects null, empty and whitespace-only values, but no date
        /// format is checked.
        /// </summary>
        [Required(ErrorMessage = "El campo Fecha Publicación es obligatorio.")]
        [Column(Name = "date")]
        public string date { get; set; }

    }




}
