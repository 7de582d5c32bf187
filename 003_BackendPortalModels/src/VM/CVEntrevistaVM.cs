/*
 * Holds a CVEntrevistaDTO and modo. Construction creates an empty DTO, so entrevista starts
 * non-null.
 */
namespace BackendPortal.Models.VM
{
    public class CVEntrevistaVM
    {
        public BackendPortal.Models.DTO.CVEntrevistaDTO entrevista { get; set; }
        public string modo { get; set; }
        public CVEntrevistaVM()
        {
            entrevista = new BackendPortal.Models.DTO.CVEntrevistaDTO();
        }
    }
}
