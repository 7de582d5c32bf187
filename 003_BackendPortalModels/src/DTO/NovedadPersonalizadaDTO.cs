/*
 * Adds to the custom news entity its authors and practice areas as single strings mapped by column
 * name, plus the picture posted with the form.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Extensión de dto
    /// </summary>
    public class NovedadPersonalizadaDTO : NovedadPersonalizada
    {
        /// <summary>
        /// Authors are required when the model is validated.
        /// </summary>
        [Required(ErrorMessage = "El campo Autores es obligatorio.")]
        [Column(Name = "Autores")]
        public string Autores { get; set; }

        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        public HttpPostedFileBase PictureUpload { get; set; }
    }
}
