/*
 * Serializable education entry of a CV, mapped to rrhh_educaction with the Audit columns;
 * institute, title and start date are required.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models
{
    [Serializable]
    [Table(Name = "rrhh_educaction")]
    public class CVEducacion : Audit
    {
        [Column(Name = "id")]
        public int id { get; set; }

        /// <summary>
        /// The cv_id int ties the entry to a CV; nothing here checks that the CV exists.
        /// </summary>
        [Column(Name = "cv_id")]
        public int cv_id { get; set; }

        [Required(ErrorMessage = "El campo Instituto es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Instituto no debe tener más de 255 caracteres.")]
        [Column(Name = "institute")]
        public string institute { get; set; }

        [Required(ErrorMessage = "El campo Título es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título no debe tener más de 255 caracteres.")]
        [Column(Name = "title")]
        public string title { get; set; }

        [Column(Name = "comments")]
        public string comments { get; set; }

        [Required(ErrorMessage = "El campo Inicio es obligatorio.")]
        [Column(Name = "entry_date")]
        public string entry_date { get; set; }

        /// <summary>
        /// Not Required, so an entry may be saved with no end date; both dates are unchecked
        /// strings.
        /// </summary>
        [Column(Name = "end_date")]
        public string end_date { get; set; }
    }
}
