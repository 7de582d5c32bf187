using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosAvisoLegalVM
    {
        public AvisoLegalDTO avisoLegalDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null avisoLegalDTO.
        /// </summary>
        public TabVariosAvisoLegalVM()
        {
            avisoLegalDTO = new AvisoLegalDTO();
        }
    }
}
