/*
 * Holds Pais, Texto, Email, FechaAlta and Ip as plain strings, with Column names but no Table
 * attribute and no validation; FechaAlta is text here, unlike the DateTime? in Audit.
 */
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web.Security;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;


namespace BackendPortal.Models
{
    public class ControlBusqueda
    {
        [Column(Name = "Pais")]
        public string Pais { get; set; }

        [Column(Name = "Texto")]
        public string Texto { get; set; }

        [Column(Name = "Email")]
        public string Email { get; set; }

        [Column(Name = "FechaAlta")]
        public string FechaAlta { get; set; }

        [Column(Name = "Ip")]
        public string Ip { get; set; }
    }
}
