using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class NovedadPersonalizadaVM
    {
        public NovedadPersonalizadaDTO novedadPersonalizada { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        /// <summary>
        /// Creates an empty DTO so the view never gets a null novedadPersonalizada.
        /// </summary>
        public NovedadPersonalizadaVM()
        {
            novedadPersonalizada = new NovedadPersonalizadaDTO();
        }
    }
}
