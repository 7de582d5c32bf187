using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Grid row for case studies: the CasoDeEstudio columns plus the visibility the grid toggles.
    /// </summary>
    public class CasoDeEstudioDTO : CasoDeEstudio
    {
        /// <summary>
        /// Current state, sent back to Habilitar (1 = visible).
        /// </summary>
        [Column(Name = "Visible")]
        public int Visible { get; set; }
    }
}
