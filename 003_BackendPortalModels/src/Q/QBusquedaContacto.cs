using System;

namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Date range filter of the contact messages grid and export.
    /// </summary>
    public class QBusquedaContacto
    {
        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
    }
}
