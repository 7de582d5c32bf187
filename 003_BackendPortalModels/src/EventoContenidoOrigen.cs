/*
 * Pairs a content-source id with its text name.
 */
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    public class EventoContenidoOrigen
    {
        [Column(Name = "IdOrigenContenido")]
        public int IdOrigenContenido { get; set; }

        [Column(Name = "Origen")]
        public string Origen { get; set; }
    }
}
