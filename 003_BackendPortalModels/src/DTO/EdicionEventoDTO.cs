using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Grid row for event editions: the EdicionEvento columns plus the enabled state the grid
    /// toggles.
    /// </summary>
    public class EdicionEventoDTO : EdicionEvento
    {
        /// <summary>
        /// Current state, sent back to HabilitarEdicionEvento.
        /// </summary>
        [Column(Name = "Habilitado")]
        public bool Habilitado { get; set; }
    }
}
