/*
 * Adds to the article entity its authors, practice areas and tags as single strings mapped by
 * column name, plus the picture posted with the form.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Extensión de dto
    /// </summary>
    public class ArticuloDTO : Articulo
    {
        /// <summary>
        /// Model validation rejects an article without authors and shows this message.
        /// </summary>
        [Required(ErrorMessage = "El campo Autores es obligatorio.")]
        [Column(Name = "Autores")]
        public string Autores { get; set; }

        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        [Column(Name = "Tags")]
        public string Tags { get; set; }

        /// <summary>
        /// Has no Column attribute, so it is not mapped and only carries the uploaded file.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }
    }
}
