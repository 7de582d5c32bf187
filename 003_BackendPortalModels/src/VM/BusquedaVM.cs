/*
 * Wraps a QBusqueda filter and titulo, and creates an empty filter on construction.
 */
namespace BackendPortal.Models.VM
{
	public class BusquedaVM
	{
		public QBusqueda busqueda { get; set; }
        public string titulo { get; set; }

		public BusquedaVM()
		{
			busqueda = new QBusqueda();
		}
	}
}
