/*
 * Maps rows of publications_article through LINQ to SQL attributes and inherits the creation and
 * edit columns from Audit. Validation attributes apply to both titles and to the publication date,
 * and AllowHtml marks the rich-text fields that may be posted with markup. Dates are held as
 * strings, so Required only checks that a value is present, not its format.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.SqlClient;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models
{
    [Table(Name = "publications_article")]
    public class Articulo : Audit
    {
        [Column(Name = "id")]
        public int? id { get; set; }

        /// <summary>
        /// visible is nullable, while featured and priorizar are plain ints that default to 0 when
        /// not bound.
        /// </summary>
        [Column(Name = "visible")]
        public int? visible { get; set; }

        [Column(Name = "featured")]
        public int featured { get; set; }

        [Column(Name = "priorizar")]
        public int priorizar { get; set; }

        /// <summary>
        /// Required and StringLength both run, but StringLength passes an empty value, so a blank
        /// title reports only the Required message.
        /// </summary>
        [Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [StringLength(254, ErrorMessage = "El campo Título (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        [Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [StringLength(254, ErrorMessage = "El campo Título (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "header_es")]
        public string header_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "header_en")]
        public string header_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "content_es")]
        public string content_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "content_en")]
        public string content_en { get; set; }

        [Column(Name = "slug")]
        public string slug { get; set; }

        [StringLength(254, ErrorMessage = "El campo Meta Título (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "meta_title_es")]
        public string meta_title_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "meta_description_es")]
        public string meta_description_es { get; set; }

        [StringLength(254, ErrorMessage = "El campo Meta Título (en) no debe tener más de 254 caracteres.")]
        [Column(Name = "meta_title_en")]
        public string meta_title_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "meta_description_en")]
        public string meta_description_en { get; set; }

        /// <summary>
        /// Any non-blank text passes Required; nothing here parses it as a date.
        /// </summary>
        [Required(ErrorMessage = "El campo Fecha Publicación es obligatorio.")]
        [Column(Name = "pub_date")]
        public string pub_date { get; set; }

        [StringLength(254, ErrorMessage = "El campo Foto no debe tener más de 100 caracteres.")]
        [Column(Name = "picture")]
        public string picture { get; set; }

        /// <summary>
        /// The limit counts characters, so a 51-character description fails while null passes.
        /// </summary>
        [StringLength(50, ErrorMessage = "El campo Descripción no debe tener más de 50 caracteres.")]
        [Column(Name = "picture_description")]
        public string picture_description { get; set; }

        /// <summary>
        /// A bool column reads false unless set, since a bool cannot be null.
        /// </summary>
        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        /// <summary>
        /// Kept as text with no validation; nothing here constrains it to a number.
        /// </summary>
        [Column(Name = "ImagenPosY")]
        public string ImagenPosY { get; set; }
    }
}
