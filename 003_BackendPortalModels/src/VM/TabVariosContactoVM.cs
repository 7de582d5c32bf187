using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosContactoVM
    {
        public ContactoDTO contactoDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null contactoDTO.
        /// </summary>
        public TabVariosContactoVM()
        {
            contactoDTO = new ContactoDTO();
        }
    }
}
