using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Columnas de la tabla online_users traidas en un DTO para la grilla
    /// </summary>
    public class SuscripcionGrillaDTO
    {
        /// <summary>
        /// Grid row for newsletter subscriptions; Fecha is a string and Area a single text value
        /// per row.
        /// </summary>
        [Column(Name = "Nombre")]
        public string Nombre { get; set; }
        [Column(Name = "Apellido")]
        public string Apellido { get; set; }
        [Column(Name = "Email")]
        public string Email { get; set; }
        [Column(Name = "Area")]
        public string Area { get; set; }
        /// <summary>
        /// Id is non-nullable, so it reads as zero if no value is mapped.
        /// </summary>
        [Column(Name = "Id")]
        public int Id { get; set; }
        [Column(Name = "Fecha")]
        public string Fecha { get; set; }
    }
}
