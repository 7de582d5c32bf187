/*
 * Model for an externally published item with Spanish and English title, header and content, a
 * publication date kept as text, and a kind. LINQ to SQL Column attributes map each property, but
 * the class has no Table attribute and inherits from Audit. Excel attributes from
 * BackendPortal.Models.CustomAttributes give eight properties an Order value, and the header and
 * content bodies accept markup through AllowHtml.
 */
using BackendPortal.Models.CustomAttributes;
using System;
using System.Data.Linq.Mapping;
using System.Web;

namespace BackendPortal.Models
{
    public class PublicacionExterna : Audit
    {
        /// <summary>
        /// Both id and visible are nullable ints, so either can be left unset.
        /// </summary>
        [Column(Name = "id")]
        public int? id { get; set; }
       
        [Column(Name = "visible")]
        public int? visible { get; set; }

        /// <summary>
        /// The Excel Order values on this class are 1, 2, 4, 5, 7, 8, 9 and 10, and no two
        /// properties share one.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(512, ErrorMessage = "El campo Título (es) no debe tener más de 512 caracteres.")]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 1)]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(512, ErrorMessage = "El campo Título (es) no debe tener más de 512 caracteres.")]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 2)]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [System.Web.Mvc.AllowHtml]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 7)]
        [Column(Name = "header_es")]
        public string header_es { get; set; }

        [System.Web.Mvc.AllowHtml]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 8)]
        [Column(Name = "header_en")]
        public string header_en { get; set; }

        [System.Web.Mvc.AllowHtml]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 9)]
        [Column(Name = "content_es")]
        public string content_es { get; set; }

        [System.Web.Mvc.AllowHtml]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 10)]
        [Column(Name = "content_en")]
        public string content_en { get; set; }

        /// <summary>
        /// pub_date is a string, so Required only checks that some non-blank text is present and no
        /// date format is validated here.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Fecha Publicación es obligatorio.")]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 4)]
        [Column(Name = "pub_date")]
        public string pub_date { get; set; }

        /// <summary>
        /// kind is optional, but when it is given it may hold at most 50 characters.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Tipo no debe tener más de 50 caracteres.")]
        [BackendPortal.Models.CustomAttributes.Excel(Order = 5)]
        [Column(Name = "kind")]
        public string kind { get; set; }

        [Column(Name = "Activo")]
        public Boolean Activo { get; set; }
    }
}
