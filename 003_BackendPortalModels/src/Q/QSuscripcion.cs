using System;

namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Date range filter of the subscriptions grid and export.
    /// </summary>
    public class QSuscripcion
    {
        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
    }
}
