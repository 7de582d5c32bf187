/*
 * Maps the company profile texts of the website_sitemisc table onto a Varios subtype, in Spanish
 * and English; both accept HTML and have no length limit.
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
    public class PerfilDeEstudio : Varios {
        [AllowHtml]
        [Column(Name = "company_profile_es")]
        public string company_profile_es { get; set; }


        [AllowHtml]
        [Column(Name = "company_profile_en")]
        public string company_profile_en { get; set; }
    }
}
