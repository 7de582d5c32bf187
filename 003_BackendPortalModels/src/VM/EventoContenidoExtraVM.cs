/*
 * Holds Modo and an EventoContenidoExtraDTO. The DTO is created in the constructor, so
 * EventoContenidoExtra is never null right after construction.
 */
namespace BackendPortal.Models.VM
{
    public class EventoContenidoExtraVM
    {
        public string Modo { get; set; }
        public BackendPortal.Models.DTO.EventoContenidoExtraDTO EventoContenidoExtra { get; set; }
        public EventoContenidoExtraVM()
        {
            this.EventoContenidoExtra = new BackendPortal.Models.DTO.EventoContenidoExtraDTO();
        }
    }
}
