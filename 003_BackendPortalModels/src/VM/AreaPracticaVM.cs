/*
 * View model that pairs an AreaPracticaDTO with a list of AreaPracticaItem, plus titulo and modo.
 * The constructor fills both, so neither starts null.
 */
using System.Collections.Generic;

namespace BackendPortal.Models.VM
{
    public class AreaPracticaVM
    {
        public DTO.AreaPracticaDTO areaPractica { get; set; }
        public IList<AreaPracticaItem> Items { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        public AreaPracticaVM()
        {
            areaPractica = new DTO.AreaPracticaDTO();
            Items = new List<AreaPracticaItem>();
        }
    }
}
