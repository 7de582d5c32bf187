using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    ///<summary>
    /// Columnas de la tabla online_users traidas en un DTO para la grilla
    ///</summary>
    public class RegistracionesDTO
    {
        /// <summary>
        /// The property name differs from the column name; LINQ to SQL maps by Column Name, so
        /// renaming the property leaves the mapping intact.
        /// </summary>
        [Column(Name="FechaAltaDatos")]
        public string FechaAlta { get; set; }
        [Column(Name = "Email")]
        public string Email { get; set; }
        [Column(Name = "FechaEdicionDatos")]
        public string FechaEdicion { get; set; }
        /// <summary>
        /// DobleCheck maps to the privacy acceptance column.
        /// </summary>
        [Column(Name = "AceptacionPrivacidad")]
        public Boolean DobleCheck { get; set; }
    }
}
