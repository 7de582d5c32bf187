using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Language row of a CV plus the language name, which the procedures join in from the language
    /// list (CVIdioma only keeps the code in lenguage_id).
    /// </summary>
    public class CVIdiomaDTO : CVIdioma
    {
        [Column(Name = "LanguageDescripcion")]
        public string LanguageDescripcion { get; set; }
    }
}
