/*
 * Reads search records for the FechaDesde and FechaHasta of one QBusquedas, either as an untyped
 * DataTable or as ControlBusqueda objects; each method builds its own ConnectionFunctions and
 * calls a different command.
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
    public class BusquedasDAL
    {
        public static DataTable GetExcelBusquedas(QBusquedas q)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("FechaDesde", q.FechaDesde);
            f.AddParam("FechaHasta", q.FechaHasta);
            // The DataTable's columns are whatever the command returns.
            return f.SelectQuery("SP_Backend_Busquedas_GetExcel", null);
        }

        public static IList<ControlBusqueda> GetBusquedas(QBusquedas q)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("FechaDesde", q.FechaDesde);
            f.AddParam("FechaHasta", q.FechaHasta);
            return f.Select<ControlBusqueda>("SP_Backend_Busquedas_Get", null);
        }
    }
}
