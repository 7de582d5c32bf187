using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class OfertaLaboralVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }
        public OfertaLaboralDTO OfertaLaboral { get; set; }

        /// <summary>
        /// Creates an empty DTO so create mode can fill it and the view never gets null.
        /// </summary>
        public OfertaLaboralVM()
        {
            OfertaLaboral = new OfertaLaboralDTO();
        }
    }
}
