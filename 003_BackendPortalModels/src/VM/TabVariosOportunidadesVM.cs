using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosOportunidadesVM
    {
        public OportunidadesDTO oportunidadesDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null oportunidadesDTO.
        /// </summary>
        public TabVariosOportunidadesVM()
        {
            oportunidadesDTO = new OportunidadesDTO();
        }
    }
}
