namespace BackendPortal.Models.VM
{
    public class TordevikNewsVM
    {
        public TordevikNews tordevikNews { get; set; }
        public string modo { get; set; }
        public string titulo { get; set; }
        public string boton { get; set; }

        /// <summary>
        /// Creates an empty TordevikNews so create mode renders without null checks.
        /// </summary>
        public TordevikNewsVM()
        {
            tordevikNews = new TordevikNews();
        }
    }
}
