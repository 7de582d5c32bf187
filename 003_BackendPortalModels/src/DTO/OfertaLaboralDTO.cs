using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Job offer, used by the grid, the modal form and the insert/update procedures. FechaBaja is
    /// optional and, when given, must not be earlier than FechaAlta (checked by the controller).
    /// </summary>
    public class OfertaLaboralDTO
    {
        [Column(Name = "IdOferta")]
        public int IdOferta { get; set; }

        [Column(Name = "FechaAlta")]
        public DateTime? FechaAlta { get; set; }

        [Column(Name = "FechaBaja")]
        public DateTime? FechaBaja { get; set; }

        [Column(Name = "Titulo_ES")]
        public string Titulo_ES { get; set; }

        [Column(Name = "Descripcion_ES")]
        public string Descripcion_ES { get; set; }

        [Column(Name = "Titulo_EN")]
        public string Titulo_EN { get; set; }

        [Column(Name = "Descripcion_EN")]
        public string Descripcion_EN { get; set; }

        /// <summary>
        /// Current enabled state, shown by the grid, which sends it back to HabilitarOferta.
        /// </summary>
        [Column(Name = "Habilitado")]
        public bool Habilitado { get; set; }
    }
}
