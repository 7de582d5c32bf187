/*
 * Runs contact searches by passing the same QBusquedaContacto to ContactoDAL, which returns either
 * a list of ModuloContacto or a full DataTable. Nothing is added to the queries inherited from
 * BaseBLL.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.Q;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BackendPortal.BLL
{
    public class ContactoBLL : BaseBLL
    {
        public static IList<ModuloContacto> GetContactos(QBusquedaContacto busqueda)
        {
            return ContactoDAL.GetContactos(busqueda);
        }

        public static DataTable GetDataTableCompletoByContactos(QBusquedaContacto busqueda)
        {
            return ContactoDAL.GetDataTableCompletoByContactos(busqueda);
        }
    }
}
