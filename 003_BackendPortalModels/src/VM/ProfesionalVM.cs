using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class ProfesionalVM
    {
        public ProfesionalDTO profesional { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        /// <summary>
        /// Creates an empty DTO so the view never gets a null profesional.
        /// </summary>
        public ProfesionalVM()
        {
            profesional = new ProfesionalDTO();
        }
    }
}
