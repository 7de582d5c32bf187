/*
 * Holds a CVDatosDTO and modo. The constructor creates the DTO, so datos starts non-null.
 */
namespace BackendPortal.Models.VM
{
    public class CVDatosVM
    { 
        public BackendPortal.Models.DTO.CVDatosDTO datos { get; set; }
        public string modo { get; set; }
        public CVDatosVM()
        {
            datos = new BackendPortal.Models.DTO.CVDatosDTO();
        }
    }
}
