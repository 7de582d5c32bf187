using System.Web;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Podcast episode plus its practice areas and authors (sent to the procedures as
    /// PracticeAreas and Profesionales) and the posted picture.
    /// </summary>
    public class EpisodioPodcastDTO : EpisodioPodcast
    {
        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        [Column(Name = "Autores")]
        public string Autores { get; set; }

        /// <summary>
        /// Uploaded picture; not mapped, only the resulting file name is stored.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }
    }
}
