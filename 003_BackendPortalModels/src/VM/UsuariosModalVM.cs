namespace BackendPortal.Models.VM
{
    public class UsuariosModalVM
    {
        public Usuarios usuarios { get; set; }
        public string modo { get; set; }
        public string titulo { get; set; }
        public string boton { get; set; }

        /// <summary>
        /// Creates an empty Usuarios so create mode renders without null checks.
        /// </summary>
        public UsuariosModalVM()
        {
            usuarios = new Usuarios();
        }
    }
}
