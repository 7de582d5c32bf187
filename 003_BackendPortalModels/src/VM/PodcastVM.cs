using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class PodcastVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }
        public PodcastDTO Podcast { get; set; }

        /// <summary>
        /// Creates an empty DTO so create mode can fill it and the view never gets null.
        /// </summary>
        public PodcastVM()
        {
            Podcast = new PodcastDTO();
        }
    }
}
