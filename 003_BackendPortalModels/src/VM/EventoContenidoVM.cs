/*
 * Holds Modo and an EventoContenido. The constructor creates it, so it starts non-null.
 */
namespace BackendPortal.Models.VM
{
    public class EventoContenidoVM
    {
        public string Modo { get; set; }
        public EventoContenido EventoContenido { get; set; }
        public EventoContenidoVM()
        {
            this.EventoContenido = new EventoContenido();
        }
    }
}
