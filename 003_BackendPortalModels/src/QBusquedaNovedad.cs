/*
 * Filter holding Profesionales and AreasPracticas as single strings, plus an optional nullable
 * Desde and Hasta date range.
 */
using System;

namespace BackendPortal.Models
{
    public class QBusquedaNovedad
    {
        public string Profesionales { get; set; }
        public string AreasPracticas { get; set; }
        public Nullable<DateTime> Desde { get; set; }
        public Nullable<DateTime> Hasta { get; set; }
    }
}
