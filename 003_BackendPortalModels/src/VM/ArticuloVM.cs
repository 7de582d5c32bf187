/*
 * View model around an ArticuloDTO with titulo and modo. The constructor creates the DTO, so
 * articulo is not null after construction.
 */
namespace BackendPortal.Models.VM
{
    public class ArticuloVM
    {

        public BackendPortal.Models.DTO.ArticuloDTO articulo { get; set; }

        public string titulo { get; set; }
        public string modo { get; set; }
        public ArticuloVM()
        {
            articulo = new BackendPortal.Models.DTO.ArticuloDTO();
        }
    }
}
