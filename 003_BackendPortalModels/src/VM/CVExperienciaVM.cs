/*
 * Holds a CVExperienciaDTO and modo. Construction creates an empty DTO, so experiencia starts
 * non-null.
 */
namespace BackendPortal.Models.VM
{
    public class CVExperienciaVM
    {
        public BackendPortal.Models.DTO.CVExperienciaDTO experiencia { get; set; }
        public string modo { get; set; }
        public CVExperienciaVM()
        {
            experiencia = new BackendPortal.Models.DTO.CVExperienciaDTO();
        }
    }
}
