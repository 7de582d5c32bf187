using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Form model for a newsletter. It is passed whole to the create and edit procedures, so every
    /// property but the posted file is a procedure parameter of the same name.
    /// </summary>
    public class NewslettersAltaDTO
    {
        [Column(Name = "Id")]
        public int Id { get; set; }

        [Column(Name = "Title")]
        [Required(ErrorMessage = "El Titulo Es Obligatorio")]
        [MaxLength(250, ErrorMessage = "El Titulo Puede Tener Hasta 250 Caracteres")]
        public string Title { get; set; }

        /// <summary>
        /// Id of the area chosen in the combo (LlenarComboArea).
        /// </summary>
        [Column(Name = "IdArea")]
        public int? IdArea { get; set; }

        /// <summary>
        /// Kept as text (yyyy-MM-dd), like the other models' dates.
        /// </summary>
        [Column(Name = "Date")]
        public string Date { get; set; }

        [Column(Name = "Link")]
        [MaxLength(500, ErrorMessage = "El Link Puede Tener Hasta 500 Caracteres")]
        public string Link { get; set; }

        /// <summary>
        /// Stored file name; the upload itself is saved through SetImageName.
        /// </summary>
        [Column(Name = "Image")]
        public string Image { get; set; }

        /// <summary>
        /// Acting user, set by the controller from the session.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Uploaded image; not mapped, only the resulting file name is stored.
        /// </summary>
        public HttpPostedFileBase ImageUpload { get; set; }
    }
}
