using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class NovedadVM
    {
        public NovedadDTO novedad { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        /// <summary>
        /// Creates an empty DTO so the view never gets a null novedad.
        /// </summary>
        public NovedadVM()
        {
            novedad = new NovedadDTO();
        }
    }
}
