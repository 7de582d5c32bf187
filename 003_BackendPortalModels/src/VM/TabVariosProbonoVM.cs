using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosProbonoVM
    {
        public ProbonoDTO probonoDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null probonoDTO.
        /// </summary>
        public TabVariosProbonoVM()
        {
            probonoDTO = new ProbonoDTO();
        }
    }
}
