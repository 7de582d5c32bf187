using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Content row of an event edition plus the name of its origin, joined in from
    /// EventoContenidoOrigen.
    /// </summary>
    public class EventoContenidoDTO : EventoContenido
    {
        [Column(Name = "Origen")]
        public string Origen { get; set; }
    }
}
