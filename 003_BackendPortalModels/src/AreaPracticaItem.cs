/*
 * Holds one practice-area item with Spanish and English text, each property mapped to a column of
 * the same name; validation requires only the Spanish text.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    public class AreaPracticaItem
    {
        [Column(Name = "IdItem")]
        public int IdItem { get; set; }

        [Column(Name = "IdProfesionalPracticeArea")]
        public int IdProfesionalPracticeArea { get; set; }

        [Column(Name = "Item_es")]
        [Required(ErrorMessage = "El item_es es obligatorio")]
        public string Item_es { get; set; }

        [Column(Name = "Item_en")]        
        public string Item_en { get; set; }
    }
}
