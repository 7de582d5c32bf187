using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class SlideVM
    {
        public SlideDTO slide { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        /// <summary>
        /// Creates an empty DTO so the view never gets a null slide.
        /// </summary>
        public SlideVM()
        {
            slide = new SlideDTO();
        }
    }
}
