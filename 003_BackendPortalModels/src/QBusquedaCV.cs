/*
 * CV search filter by Apellido, Dni and a date range. Both text filters are optional, but a
 * non-null value must have at least 3 characters.
 */
using System;

namespace BackendPortal.Models
{
    public class QBusquedaCV
    {
        [System.ComponentModel.DataAnnotations.MinLength(3, ErrorMessage = "El campo Apellido debe tener, al menos, 3 caracteres.")]
        public string Apellido { get; set; }

        /// <summary>
        /// Only digits and dots match the pattern, and dots count toward MinLength: "1.2" passes,
        /// while "12a" fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^[0-9\\.]*$", ErrorMessage = "Sólo se permiten números y .")]
        [System.ComponentModel.DataAnnotations.MinLength(3, ErrorMessage = "El campo Dni debe tener, al menos, 3 caracteres.")]
        public string Dni { get; set; }

        public DateTime? FechaDesde { get; set; }
        public DateTime? FechaHasta { get; set; }
    }
}
