/*
 * Adds authors and practice areas to the external publication entity, both mapped by column name
 * and each given an Excel order.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using BackendPortal.Models.CustomAttributes;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    ///   Extension de dto
    /// </summary>
    public class PublicacionExternaDTO:PublicacionExterna
    {
        [Excel(Order = 6)]
        [Column(Name = "Autores")]
        public string Autores { get; set; }

        /// <summary>
        /// Unlike Autores, practice areas are required when the model is validated.
        /// </summary>
        [Excel(Order = 3)]
        [Required(ErrorMessage = "El campo Áreas de Práctica es obligatorio.")]
        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }
    }
}
