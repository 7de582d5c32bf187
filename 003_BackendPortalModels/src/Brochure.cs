/*
 * Maps the brochure fields of the website_sitemisc table onto a Varios subtype: Spanish and
 * English names capped at 100 characters by validation, and Spanish and English texts with no
 * length limit.
 */
using System;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BackendPortal.Models {
    [Serializable]
    [Table(Name = "website_sitemisc")]
    public class Brochure : BackendPortal.Models.Varios {
        [StringLength(100, ErrorMessage = "El campo brochure_es debe tener un máximo de 100 caracteres.")]
        [Column(Name = "brochure_es")]
        public string brochure_es { get; set; }

        [StringLength(100, ErrorMessage = "El campo brochure_en debe tener un máximo de 100 caracteres.")]
        [Column(Name = "brochure_en")]
        public string brochure_en { get; set; }

        /// <summary>
        /// AllowHtml lets MVC model binding accept markup in this text instead of rejecting the
        /// request.
        /// </summary>
        [AllowHtml]
        [Column(Name = "brochure_txt_es")]
        public string brochure_txt_es { get; set; }

        [AllowHtml]
        [Column(Name = "brochure_txt_en")]
        public string brochure_txt_en { get; set; }
    }
}
