/*
 * Abstract base declaring the creation and edit date and user columns that derived entity classes
 * share; the dates are nullable, so rows may lack them.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Serializable]
    public abstract class Audit
    {
        [Column(Name = "FechaAlta")]
        public DateTime? FechaAlta { get; set; }
        
        [Column(Name = "FechaEdicion")]
        public DateTime? FechaEdicion { get; set; }

        [Column(Name = "UsuarioAlta")]
        public string UsuarioAlta { get; set; }

        [Column(Name = "UsuarioEdicion")]
        public string UsuarioEdicion { get; set; }
    }
}
