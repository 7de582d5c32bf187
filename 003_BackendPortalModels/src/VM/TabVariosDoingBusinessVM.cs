using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosDoingBusinessVM
    {
        public DoingBusinessDTO doingBusinessDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null doingBusinessDTO.
        /// </summary>
        public TabVariosDoingBusinessVM()
        {
            doingBusinessDTO = new DoingBusinessDTO();
        }
    }
}
