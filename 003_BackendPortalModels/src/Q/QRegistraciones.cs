using System;

namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Date range filter of the registrations grid and export.
    /// </summary>
    public class QRegistraciones
    {
        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
    }
}
