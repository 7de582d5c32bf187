/*
 * Holds Modo, Titulo and an EdicionEvento. The constructor creates the EdicionEvento, so it starts
 * non-null.
 */
namespace BackendPortal.Models.VM
{
    public class EdicionEventoVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }
        public EdicionEvento EdicionEvento { get; set; }
        public EdicionEventoVM()
        {
            this.EdicionEvento = new EdicionEvento();
        }
    }
}
