namespace BackendPortal.Models.VM
{
    public class VariosModalVM
    {
        public Varios varios { get; set; }
        public string modo { get; set; }
        public string titulo { get; set; }
        public string boton { get; set; }

        /// <summary>
        /// Creates an empty Varios so the view never gets a null varios.
        /// </summary>
        public VariosModalVM()
        {
            varios = new Varios();
        }
    }
}
