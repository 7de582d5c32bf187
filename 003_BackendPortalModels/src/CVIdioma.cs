/*
 * Language entry of a CV, mapped to rrhh_cvlanguage with no Audit base and no validation; the
 * language id is stored as a string.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq;
using System.Data.SqlClient;


namespace BackendPortal.Models
{
    [Table(Name = "rrhh_cvlanguage")]
    public class CVIdioma
    {
        [Column(Name = "id")]
        public int id { get; set; }

        [Column(Name = "cv_id")]
        public int cv_id { get; set; }

        [Column(Name = "level")]
        public string level { get; set; }

        [Column(Name = "lenguage_id")]
        public string lenguage_id { get; set; }
    }
}
