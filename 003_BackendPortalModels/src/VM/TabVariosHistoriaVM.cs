using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosHistoriaVM
    {
        public HistoriaDTO historiaDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null historiaDTO.
        /// </summary>
        public TabVariosHistoriaVM()
        {
            historiaDTO = new HistoriaDTO();
        }
    }
}
