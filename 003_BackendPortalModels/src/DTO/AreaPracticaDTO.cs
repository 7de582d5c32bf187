/*
 * Extends the practice-area entity with extra columns a LINQ to SQL query can fill by name: the
 * parent area's name, the responsible people as one string, and who created or last edited the row
 * and when.
 */
using BackendPortal.Models.CustomAttributes;
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Extensión de dto para mostrar en pantalla y cargar en base de datos
    /// </summary>
    public class AreaPracticaDTO : AreaPractica 
    {
        [Column(Name = "AreaPracticaPadreNombre")]
        public string AreaPracticaPadreNombre { get; set; }

        [Column(Name = "Responsables")]
        public string Responsables { get; set; }

        /// <summary>
        /// Nullable so that a row with no creation or edit date still maps.
        /// </summary>
        [Column(Name="FechaAlta")]
        public DateTime? FechaAlta { get; set; }

        [Column(Name = "FechaEdicion")]
        public DateTime? FechaEdicion { get; set; }

        [Column(Name = "UsuarioAlta")]
        public string UsuarioAlta { get; set; }

        [Column(Name = "UsuarioEdicion")]
        public string UsuarioEdicion { get; set; }
    }
}
