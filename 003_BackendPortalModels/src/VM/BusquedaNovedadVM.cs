/*
 * Pairs titulo with a QBusquedaNovedad filter. The one-argument constructor leaves busqueda null,
 * and the two-argument constructor chains to it and then sets busqueda.
 */
namespace BackendPortal.Models.VM
{
    public class BusquedaNovedadVM
    {
        public QBusquedaNovedad busqueda { get; set; }
        public string titulo { get; set; }
        public BusquedaNovedadVM(string titulo)
        {
            this.titulo = titulo;
        }
        public BusquedaNovedadVM(string titulo, QBusquedaNovedad busqueda) : this(titulo)
        {
            this.busqueda = busqueda;
        }
    }
}
