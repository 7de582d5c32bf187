/*
 * Row shape for a grid of shares. LINQ to SQL fills each property from the result column of the
 * same name, and the date arrives already as a string.
 */
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Has no Table attribute, so values are filled only when a query returns columns with these
    /// names.
    /// </summary>
    public class SharesGrillaDTO
    {
        [Column(Name="Id")]
        public int Id { get; set; }
        [Column(Name = "Areas")]
        public string Areas { get; set; }
        [Column(Name = "Titulo")]
        public string Titulo { get; set; }
        [Column(Name = "Emisor")]
        public string Emisor { get; set; }
        [Column(Name = "Receptor")]
        public string Receptor { get; set; }
        [Column(Name = "Comentario")]
        public string Comentario { get; set; }
        [Column(Name = "Tipo")]
        public string Tipo { get; set; }
        [Column(Name = "Fecha")]
        public string Fecha { get; set; }
    }
}
