using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web.Script.Serialization;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad AvisoLegal que representa la tabla website_sitemisc de nuestra BD
    /// </summary>
    [Serializable] 
    [Table(Name = "website_sitemisc")]
    public class AvisoLegal : Varios
    {
        [AllowHtmlAttribute]
        [Column(Name = "legal_es")]
        public string legal_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "legal_en")]
        public string legal_en { get; set; }
    }
}
