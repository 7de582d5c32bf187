/*
 * Wraps a QBusquedaCV filter and titulo. The constructor creates an empty filter.
 */
namespace BackendPortal.Models.VM
{
    public class BusquedaCVVM
    {
        public QBusquedaCV busqueda { get; set; }
        public string titulo { get; set; }

        public BusquedaCVVM()
        {
            busqueda = new QBusquedaCV();
        }
    }
}
