using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosPanelesVM
    {
        public PanelesDTO panelesDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null panelesDTO.
        /// </summary>
        public TabVariosPanelesVM()
        {
            panelesDTO = new PanelesDTO();
        }
    }
}
