using System.Web;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Extra content of an event edition plus the posted image.
    /// </summary>
    public class EventoContenidoExtraDTO : EventoContenidoExtra
    {
        /// <summary>
        /// Uploaded image; not mapped, only the resulting file name is stored.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }
    }
}
