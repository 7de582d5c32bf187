using BackendPortal.Models.DTO;

namespace BackendPortal.Models.VM
{
    public class TabVariosTextosMetaVM
    {
        public TextosMetaDTO textosMetaDTO { get; set; }
        public string modo { get; set; }

        /// <summary>
        /// Creates an empty DTO so the tab never gets a null textosMetaDTO.
        /// </summary>
        public TabVariosTextosMetaVM()
        {
            textosMetaDTO = new TextosMetaDTO();
        }
    }
}
