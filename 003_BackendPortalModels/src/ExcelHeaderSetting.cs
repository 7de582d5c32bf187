/*
 * Pairs a header name with a column width. The only constructor needs both values, so an instance
 * can't be created without them.
 */
using System.Web;
using System.Data.Linq.Mapping;
using System.Web.UI;

namespace BackendPortal.Models
{
    public class ExcelHeaderSetting
    {
        public string nombre { get; set; }
        public double width { get; set; }

        public ExcelHeaderSetting(string nombre, double width)
        {
            this.nombre = nombre;
            this.width = width;
        }
    }
}
