/*
 * Maps the pro bono texts of the website_sitemisc table onto a Varios subtype, in Spanish and
 * English; both accept HTML through AllowHtml.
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
    public class Probono : Varios {
        [AllowHtml]
        [Column(Name = "probono_es")]
        public string probono_es { get; set; }

        [AllowHtml]
        [Column(Name = "probono_en")]
        public string probono_en { get; set; }
    }
}
