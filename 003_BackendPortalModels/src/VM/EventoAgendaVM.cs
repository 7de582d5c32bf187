/*
 * Holds Modo and an EventoAgenda. The constructor creates it, so it starts non-null.
 */
namespace BackendPortal.Models.VM
{
    public class EventoAgendaVM
    {
        public string Modo { get; set; }
        public EventoAgenda EventoAgenda { get; set; }
        public EventoAgendaVM()
        {
            this.EventoAgenda = new EventoAgenda();
        }
    }
}
