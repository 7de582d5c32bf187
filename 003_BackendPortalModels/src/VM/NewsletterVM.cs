using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class NewsletterVM
    {
        public string Modo { get; set; }
        public string TituloVM { get; set; }
        public NewslettersAltaDTO Newsletter { get; set; }

        /// <summary>
        /// Creates an empty DTO so create mode renders without null checks.
        /// </summary>
        public NewsletterVM()
        {
            Newsletter = new NewslettersAltaDTO();
        }
    }
}
