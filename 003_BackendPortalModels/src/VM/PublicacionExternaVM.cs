using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class PublicacionExternaVM
    {
        public PublicacionExternaDTO publicacionExterna { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        /// <summary>
        /// Creates an empty DTO so the view never gets a null publicacionExterna.
        /// </summary>
        public PublicacionExternaVM()
        {
            publicacionExterna = new PublicacionExternaDTO();
        }
    }
}
