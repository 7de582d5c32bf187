using System;

namespace BackendPortal.Models.VM
{
    public class LandingPageVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }

        public String urlDescargaAdjunto { get; set; }

        public LandingPage Landing { get; set; }

        /// <summary>
        /// Creates an empty LandingPage so create mode renders without null checks.
        /// </summary>
        public LandingPageVM()
        {
            Landing = new LandingPage();
        }
    }
}
