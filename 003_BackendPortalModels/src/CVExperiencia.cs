/*
 * Work-experience entry of a CV, mapped to rrhh_experience with the Audit columns. Company and
 * start date are required, and company, charge and location are each capped at 255 characters.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models
{
    [Table(Name = "rrhh_experience")]
    public class CVExperiencia : Audit
    {
        [Column(Name = "id")]
        public int id { get; set; }

        [Column(Name = "cv_id")]
        public int cv_id { get; set; }

        [Required(ErrorMessage = "El campo Empresa es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Empresa no debe tener más de 255 caracteres.")]
        [Column(Name = "company")]
        public string company { get; set; }

        /// <summary>
        /// Optional: StringLength passes null or empty values and fails only past 255 characters.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Cargo no debe tener más de 255 caracteres.")]
        [Column(Name = "charge")]
        public string charge { get; set; }

        [StringLength(255, ErrorMessage = "El campo Ubicación no debe tener más de 255 caracteres.")]
        [Column(Name = "location")]
        public string location { get; set; }

        [Required(ErrorMessage = "El campo Inicio es obligatorio.")]
        [Column(Name = "date_from")]
        public string date_from { get; set; }

        /// <summary>
        /// Not Required, so the end of a period can be left empty; neither date is parsed.
        /// </summary>
        [Column(Name = "date_to")]
        public string date_to { get; set; }

        [Column(Name = "description")]
        public string description { get; set; }
    }
}
