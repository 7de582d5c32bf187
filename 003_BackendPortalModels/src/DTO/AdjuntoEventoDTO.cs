using System.Web;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Video attachment of an event edition: the edition id and the posted file.
    /// </summary>
    public class AdjuntoEventoDTO
    {
        [Column(Name = "IdEdicionEvento")]
        public int IdEdicionEvento { get; set; }

        /// <summary>
        /// Stored video file name, read back by SP_Backend_Evento_GetAdjuntoEvento for the modal.
        /// </summary>
        [Column(Name = "NombreVideo")]
        public string NombreVideo { get; set; }

        /// <summary>
        /// Uploaded file; not mapped, only the resulting file name is stored.
        /// </summary>
        public HttpPostedFileBase LinkUpload { get; set; }
    }
}
