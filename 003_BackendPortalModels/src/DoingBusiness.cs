/*
 * Maps the doing-business texts and PDF file names of the website_sitemisc table onto a Varios
 * subtype, each in Spanish and English.
 */
using System;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models {
    [Serializable]
    [Table(Name = "website_sitemisc")]
    public class DoingBusiness : Varios {
        /// <summary>
        /// These texts carry no length limit and, unlike other sitemisc texts, no AllowHtml.
        /// </summary>
        [Column(Name = "doing_business_txt_es")]
        public string doing_business_txt_es { get; set; }

        [Column(Name = "doing_business_txt_en")]
        public string doing_business_txt_en { get; set; }

        /// <summary>
        /// Validation caps the PDF names at 100 characters; the Column attribute sets no length.
        /// </summary>
        [StringLength(100, ErrorMessage = "El campo doing_business_pdf_es debe tener un máximo de 100 caracteres.")]
        [Column(Name = "doing_business_pdf_es")]
        public string doing_business_pdf_es { get; set; }

        [StringLength(100, ErrorMessage = "El campo doing_business_pdf_en debe tener un máximo de 100 caracteres.")]
        [Column(Name = "doing_business_pdf_en")]
        public string doing_business_pdf_en { get; set; }
    }
}
