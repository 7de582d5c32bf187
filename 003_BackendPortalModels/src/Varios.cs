using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    /// <summary>
    /// Base class for the website_sitemisc views. It holds the id key and Activo.
    /// </summary>
    [Table(Name = "website_sitemisc")]
    [Serializable]
    public class Varios: Audit
    {
        #region Columnas BD

        [Column(Name = "id")]
        public int id { get; set; }

        [Column(Name = "Activo")]
        public Boolean Activo { get; set; }

        #endregion
    }
}
