/*
 * Reads contact records for the date range in a QBusquedaContacto, as ModuloContacto objects or as
 * a DataTable from the full-export command; both send the same two date parameters on a fresh
 * ConnectionFunctions.
 */
using BackendPortal.Models;
using BackendPortal.Models.Q;
using SQLDBConnection;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace BackendPortal.DAL
{
    public class ContactoDAL
    {        
        public static IList<ModuloContacto> GetContactos(QBusquedaContacto busqueda)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("FechaDesde", busqueda.FechaDesde);
            f.AddParam("FechaHasta", busqueda.FechaHasta);
            return f.Select<ModuloContacto>("SP_Backend_Contacto_Get", null);
        }

        public static DataTable GetDataTableCompletoByContactos(QBusquedaContacto busqueda) {

            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("FechaDesde", busqueda.FechaDesde);
            f.AddParam("FechaHasta", busqueda.FechaHasta);
            // A DataTable keeps every returned column without mapping it to a model.
            return f.SelectQuery("SP_Backend_Contacto_ExportacionCompleta_Get", null);
        }
    }
}
