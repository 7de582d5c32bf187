using System;

namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Filter of the rankings grid and export. RankingDAL sends every public property as a
    /// procedure parameter of the same name, so adding a property adds a parameter.
    /// </summary>
    public class QRanking
    {
        public string Areas { get; set; }
        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
        public bool? Diversidad { get; set; }
    }
}
