/*
 * Holds Modo and an EpisodioPodcastDTO. The DTO is created in the constructor, so Episodio starts
 * non-null.
 */
namespace BackendPortal.Models.VM
{
    public class EpisodioPodcastVM
    {
        public string Modo { get; set; }
        public BackendPortal.Models.DTO.EpisodioPodcastDTO Episodio { get; set; }
        public EpisodioPodcastVM() 
        {
            Episodio = new BackendPortal.Models.DTO.EpisodioPodcastDTO();
        }
    }
}
