/*
 * Carries a user name and password pair; validation requires both, and each maps to a column named
 * like its property.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    /// <summary>
    /// Credenciales VM.
    /// </summary>
    public class Credenciales
    {
        [Required(ErrorMessage = "El campo Usuario es obligatorio.")]
        [Column(Name = "Usuario")]
        public string Usuario { get; set; }

        [Required(ErrorMessage = "El campo Contraseña es obligatorio.")]
        [Column(Name = "Contrasena")]
        public string Contrasena { get; set; }
    }
}
