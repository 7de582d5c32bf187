using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class PremioVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }
        public PremioAltaDTO Premio { get; set; }

        /// <summary>
        /// Creates an empty DTO so create mode can fill it and the view never gets null.
        /// </summary>
        public PremioVM()
        {
            Premio = new PremioAltaDTO();
        }
    }
}
