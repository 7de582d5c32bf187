/*
 * Exposes the contact_mails column of the website_sitemisc table as a Varios subtype with no
 * validation rules.
 */
using System;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models {
    [Serializable]
    [Table(Name = "website_sitemisc")]
    public class Contacto : Varios {
        [Column(Name = "contact_mails")]
        public string contact_mails { get; set; }
    }
}
