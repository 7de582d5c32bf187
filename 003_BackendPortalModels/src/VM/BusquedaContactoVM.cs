/*
 * Wraps a QBusquedaContacto filter with titulo. The constructor creates an empty filter instead of
 * leaving it null.
 */
using BackendPortal.Models.Q;

namespace BackendPortal.Models.VM
{
	public class BusquedaContactoVM
	{
		public QBusquedaContacto busqueda { get; set; }
        public string titulo { get; set; }

		public BusquedaContactoVM()
		{
			busqueda = new QBusquedaContacto();
		}
	}
}
