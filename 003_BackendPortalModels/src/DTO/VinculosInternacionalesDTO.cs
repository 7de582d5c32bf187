/*
 * Adds a Tipo column, mapped by name, to the international links entity and marks it serializable.
 */
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    [System.Serializable]
    public class VinculosInternacionalesDTO : VinculosInternacionales
    {
        [Column(Name="Tipo")]
        public string Tipo { get; set; }
    }
}
