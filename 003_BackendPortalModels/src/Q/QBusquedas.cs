using System;

namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Date range filter of the site searches grid and export.
    /// </summary>
    public class QBusquedas
    {
        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
    }
}
