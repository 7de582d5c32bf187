using System.Web;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Podcast plus the posted picture.
    /// </summary>
    public class PodcastDTO : Podcast
    {
        /// <summary>
        /// Uploaded picture; not mapped, only the resulting file name is stored.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }
    }
}
