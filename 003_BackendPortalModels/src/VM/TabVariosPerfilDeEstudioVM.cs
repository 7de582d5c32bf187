using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosPerfilDeEstudioVM
    {
        public PerfilDeEstudioDTO perfilDeEstudioDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null perfilDeEstudioDTO.
        /// </summary>
        public TabVariosPerfilDeEstudioVM()
        {
            perfilDeEstudioDTO = new PerfilDeEstudioDTO();
        }
    }
}
