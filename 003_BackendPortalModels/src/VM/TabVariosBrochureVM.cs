using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosBrochureVM
    {
        public BrochureDTO brochureDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null brochureDTO.
        /// </summary>
        public TabVariosBrochureVM()
        {
            brochureDTO = new BrochureDTO();
        }
    }
}
