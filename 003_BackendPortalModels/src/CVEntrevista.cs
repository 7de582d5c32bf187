/*
 * Interview record of a CV, mapped to rrhh_interview with the Audit columns; only the date is
 * required, and it is a string with no format check.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models
{
    [Table(Name = "rrhh_interview")]
    public class CVEntrevista : Audit
    {
        [Column(Name = "id")]
        public int id { get; set; }

        [Column(Name = "cv_id")]
        public int cv_id { get; set; }

        [Required(ErrorMessage = "El campo Fecha es obligatorio.")]
        [Column(Name = "date")]
        public string date { get; set; }

        [Column(Name = "comments")]
        public string comments { get; set; }
    }
}
