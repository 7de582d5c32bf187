/*
 * Holds a CVEducacionDTO and modo. Construction creates an empty DTO, so educacion starts
 * non-null.
 */
namespace BackendPortal.Models.VM
{
    public class CVEducacionVM
    {
        public BackendPortal.Models.DTO.CVEducacionDTO educacion { get; set; }
        public string modo { get; set; }
        public CVEducacionVM()
        {
            educacion = new BackendPortal.Models.DTO.CVEducacionDTO();
        }
    }
}
