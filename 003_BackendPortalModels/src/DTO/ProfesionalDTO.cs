/*
 * Adds to the professional entity its practice areas and languages as strings mapped by column,
 * plus two posted files, a vCard and a picture.
 */
using System.Web;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Extensión de dto
    /// </summary>
    public class ProfesionalDTO : Profesional
    {
        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        [Column(Name = "Idiomas")]
        public string Idiomas { get; set; }

        /// <summary>
        /// Unmapped; these only carry the uploads from the form.
        /// </summary>
        public HttpPostedFileBase VCardUpload { get; set; } 
        public HttpPostedFileBase PictureUpload { get; set; }
    }
}
