/*
 * Pairs an uploaded file with an id, a format string and a path.
 */
using System.Web;

namespace BackendPortal.Models
{
    public class FileData
    {
        public HttpPostedFileBase LinkUpload { get; set; }
        public int Id { get; set; }
        public string Formato { get; set; }
        public string Ruta { get; set; }
    }
}
