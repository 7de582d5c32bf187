/*
 * Maps a row of the Usuarios table for LINQ to SQL and inherits from Audit. The row holds a name,
 * surname, login name, Clave, email and the admin and active flags. DataAnnotations rules on the
 * properties are checked when a request is bound to the class.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Table(Name = "Usuarios")]
    [Serializable]
    public class Usuarios : Audit
    {
        #region Columnas BD

        [Column(Name = "idUsuario")]
        public int idUsuario { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Nombre es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Nombre debe tener un máximo de 50 caracteres.")]
        [Column(Name = "Nombre")]
        public string Nombre { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Apellido es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Apellido debe tener un máximo de 50 caracteres.")]
        [Column(Name = "Apellido")]
        public string Apellido { get; set; }

        /// <summary>
        /// Usuario must be non-blank and at most 30 characters, so a 31-character login name fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Usuario es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(30, ErrorMessage = "El campo Usuario debe tener un máximo de 30 caracteres.")]
        [Column(Name = "Usuario")]
        public string Usuario { get; set; }

        /// <summary>
        /// Clave is required and capped at 20 characters, and StringLength counts characters, so a
        /// 21-character value fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Clave es obligatorio.")]
        [System.ComponentModel.DataAnnotations.StringLength(20, ErrorMessage = "El campo Clave debe tener un máximo de 20 caracteres.")]
        [Column(Name = "Clave")]
        public string Clave { get; set; }

        /// <summary>
        /// Email must be present, at most 150 characters long and accepted by EmailAddress's check.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(150, ErrorMessage = "El campo Email debe tener un máximo de 150 caracteres.")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Email es obligatorio.")]
        [System.ComponentModel.DataAnnotations.EmailAddress(ErrorMessage = "Email inválido.")]
        [Column(Name = "Email")]
        public string Email { get; set; }

        /// <summary>
        /// EsAdmin and Activo are non-nullable bools, so both are false on a new instance.
        /// </summary>
        [Column(Name = "EsAdmin")]
        public Boolean EsAdmin { get; set; }

        [Column(Name = "Activo")]
        public Boolean Activo { get; set; }

        #endregion


    }
}
