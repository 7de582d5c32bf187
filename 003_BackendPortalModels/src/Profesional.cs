/*
 * Maps one row of profesionals_profesional for LINQ to SQL and inherits from Audit.
 * DataAnnotations rules on the properties are checked when a request is bound to the class: names,
 * role, email, phone, gender and initials are required and have length caps. Curriculum and
 * position text are kept in separate per-language columns, and only cv_en and cv_es accept HTML
 * through AllowHtml.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Table(Name = "profesionals_profesional")]
    public class Profesional : Audit
    {
        #region Columnas BD

        [Column(Name = "id")]
        public int id { get; set; }

        [Column(Name = "visible")]
        public int visible { get; set; }

        /// <summary>
        /// Range rejects negative orders, so -1 fails and 0 passes; Range does not check null, so
        /// leaving the order empty is valid.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0, Int32.MaxValue, ErrorMessage = "El campo Orden no puede ser negativo.")]
        [Column(Name = "view_order")]
        public int? view_order { get; set; }

        [Column(Name = "LinkedIn")]
        public string LinkedIn { get; set; }


        /// <summary>
        /// Required rejects null, empty and whitespace-only names, and StringLength caps the value
        /// at 50 characters, so a 51-character name fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Nombre no debe tener más de 50 caracteres.")]
        [Column(Name = "first_name")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Nombre es obligatorio.")]
        public string first_name { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Apellido no debe tener más de 50 caracteres.")]
        [Column(Name = "last_name")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Apellido es obligatorio.")]
        public string last_name { get; set; }

        /// <summary>
        /// kind holds the role as text of at most 20 characters and is required, while the Cargo
        /// column further down has no rules.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage = "El campo Rol no debe tener más de 20 caracteres.")]
        [Column(Name = "kind")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Rol es obligatorio.")]
        public string kind { get; set; }

        [Column(Name = "cv")]
        public string cv { get; set; }

        [Column(Name = "academic")]
        public string academic { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo Foto no debe tener más de 100 caracteres.")]
        [Column(Name = "picture")]
        public string picture { get; set; }

        /// <summary>
        /// The email must be present, shaped like an email address by EmailAddress's built-in
        /// check, and at most 75 characters long.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(75, ErrorMessage = "El campo Email no debe tener más de 75 caracteres.")]
        [System.ComponentModel.DataAnnotations.EmailAddress(ErrorMessage = "Email inválido.")]
        [Column(Name = "email")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Email es obligatorio.")]
        public string email { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Teléfono no debe tener más de 50 caracteres.")]
        [Column(Name = "phone")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Teléfono es obligatorio.")]
        public string phone { get; set; }

        [Column(Name = "current_position")]
        public string current_position { get; set; }

        [Column(Name = "current_position_en")]
        public string current_position_en { get; set; }

        [Column(Name = "current_position_pt")]
        public string current_position_pt { get; set; }


        /// <summary>
        /// AllowHtml lets the English and Spanish CV fields carry markup through model binding; cv
        /// and cv_pt have no such attribute, so HTML posted to them is subject to request
        /// validation.
        /// </summary>
        [System.Web.Mvc.AllowHtmlAttribute]
        [Column(Name = "cv_en")]
        public string cv_en { get; set; }

        [Column(Name = "cv_pt")]
        public string cv_pt { get; set; }

        [System.Web.Mvc.AllowHtmlAttribute]
        [Column(Name = "cv_es")]
        public string cv_es { get; set; }


        [Column(Name = "current_position_es")]
        public string current_position_es { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo VCard no debe tener más de 100 caracteres.")]
        [Column(Name = "vcard")]
        public string vcard { get; set; }

       
        /// <summary>
        /// With Required and a maximum length of 1, gender must be exactly one non-whitespace
        /// character: "M" passes, while "" and "MF" fail.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(1, ErrorMessage = "El campo Género no debe tener más de 1 caracteres.")]
        [Column(Name = "gender")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Género es obligatorio.")]
        public string gender { get; set; }

        /// <summary>
        /// Initials are required and capped at 10 characters.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage = "El campo Iniciales no debe tener más de 10 caracteres.")]
        [Column(Name = "initials")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Iniciales es obligatorio.")]
        public string initials { get; set; }

        [Column(Name = "slug")]
        public string slug { get; set; }

        /// <summary>
        /// Nullable, so a professional can be stored without an entry date.
        /// </summary>
        [Column(Name = "entry_date")]
        public DateTime? entry_date { get; set; }

        /// <summary>
        /// Activo is a non-nullable bool, so it is false on a new instance until it is set.
        /// </summary>
        [Column(Name = "Activo")]
        public Boolean Activo { get; set; }

        [Column(Name = "Cargo")]
        public string Cargo { get; set; }

        [Column(Name = "Empresa")]
        public string Empresa { get; set; }

        [Column(Name = "LinkPersonal")]
        public string LinkPersonal { get; set; }

        #endregion
    }
}
