/*
 * Maps the rrhh_cv table and validates the personal data of a CV: names, identity number, contact
 * details, country and dates. It derives from Audit for its creation and edit columns. The
 * education, experience, interview and language classes each carry a cv_id int column of the same
 * type as id here.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace BackendPortal.Models
{
    [Table(Name = "rrhh_cv")]
    public class CVDatos : Audit
    {
        /// <summary>
        /// Plain ints, so id and user_id default to 0 rather than null when not bound.
        /// </summary>
        [Column(Name = "id")]
        public int id { get; set; }

        [Column(Name = "user_id")]
        public int user_id { get; set; }

        [StringLength(50, ErrorMessage = "El campo Nombre no debe tener más de 50 caracteres.")]
        [Required(ErrorMessage = "El campo Nombre es obligatorio.")]
        [Column(Name = "first_name")]
        public string first_name { get; set; }

        [StringLength(50, ErrorMessage = "El campo Apellido no debe tener más de 50 caracteres.")]
        [Required(ErrorMessage = "El campo Apellido es obligatorio.")]
        [Column(Name = "last_name")]
        public string last_name { get; set; }

        [RegularExpression(@"^[0-9\.]*$", ErrorMessage = "Sólo se permiten números y .")]
        [StringLength(10, ErrorMessage = "El campo Dni no debe tener más de 10 caracteres.")]
        [Required(ErrorMessage = "El campo Dni es obligatorio.")]
        [Column(Name = "dni")]
        public string dni { get; set; }

        [StringLength(50, ErrorMessage = "El campo Referencia no debe tener más de 50 caracteres.")]
        [Column(Name = "reference")]
        public string reference { get; set; }

        /// <summary>
        /// EmailAddress passes null, so an absent email reports only the Required message.
        /// </summary>
        [EmailAddress(ErrorMessage = "Email inválido.")]
        [StringLength(50, ErrorMessage = "El campo Email no debe tener más de 50 caracteres.")]
        [Required(ErrorMessage = "El campo Email es obligatorio.")]
        [Column(Name = "email")]
        public string email { get; set; }

        [Required(ErrorMessage = "El campo Pais es obligatorio.")]
        [StringLength(50, ErrorMessage = "El campo Pais no debe tener más de 50 caracteres.")]
        [Column(Name = "country")]
        public string country { get; set; }

        [StringLength(10, ErrorMessage = "El campo Código Postal no debe tener más de 10 caracteres.")]
        [Required(ErrorMessage = "El campo Código Postal es obligatorio.")]
        [Column(Name = "zip_code")]
        public string zip_code { get; set; }

        [StringLength(50, ErrorMessage = "El campo Teléfono no debe tener más de 50 caracteres.")]
        [Required(ErrorMessage = "El campo Teléfono es obligatorio.")]
        [Column(Name = "phone")]
        public string phone { get; set; }

        /// <summary>
        /// Optional, as is reference: only the length limit applies.
        /// </summary>
        [StringLength(200, ErrorMessage = "El campo LinkedIn no debe tener más de 200 caracteres.")]
        [Column(Name = "linkedin")]
        public string linkedin { get; set; }

        /// <summary>
        /// Both dates are strings; Required checks presence only, not date format.
        /// </summary>
        [Required(ErrorMessage = "El campo Alta es obligatorio.")]
        [Column(Name = "date")]
        public string date { get; set; }

        [Required(ErrorMessage = "El campo Fecha Nacimiento es obligatorio.")]
        [Column(Name = "birth_date")]
        public string birth_date { get; set; }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }



    }
}
