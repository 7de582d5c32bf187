namespace BackendPortal.Models.VM
{
    public class VinculosInternacionalesModalVM
    {
        public VinculosInternacionales vinculosInternacionales { get; set; }
        public string modo { get; set; }
        public string titulo { get; set; }
        public string boton { get; set; }

        /// <summary>
        /// Creates an empty VinculosInternacionales so create mode renders without null checks.
        /// </summary>
        public VinculosInternacionalesModalVM()
        {
            vinculosInternacionales = new VinculosInternacionales();
        }
    }
}
