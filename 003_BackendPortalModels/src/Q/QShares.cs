using System;

namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Date range filter of the shares grid and export.
    /// </summary>
    public class QShares
    {
        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
    }
}
