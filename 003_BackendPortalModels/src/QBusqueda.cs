/*
 * Search filter with Autor, AreaPractica, Texto, an optional date range and Limit. A non-null
 * Texto must have at least 3 characters, so "ab" fails and null passes.
 */
using System;

namespace BackendPortal.Models
{
	public class QBusqueda
	{
		public string Autor { get; set; }
		public string AreaPractica { get; set; }

        [System.ComponentModel.DataAnnotations.MinLength(3, ErrorMessage = "El campo Texto debe tener, al menos, 3 caracteres.")]
        public string Texto { get; set; }
		
		public DateTime? FechaDesde { get; set; }
		public DateTime? FechaHasta { get; set; }
		public int? Limit { get; set; }
	}
}
