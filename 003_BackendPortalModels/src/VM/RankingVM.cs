using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class RankingVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }
        public RankingAltaDTO Ranking { get; set; }

        /// <summary>
        /// Creates an empty DTO so create mode can fill it and the view never gets null.
        /// </summary>
        public RankingVM()
        {
            Ranking = new RankingAltaDTO();
        }
    }
}
