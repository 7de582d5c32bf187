/*
 * Hands a QBusquedas query to BusquedasDAL in two forms: a DataTable from GetExcelBusquedas and a
 * list of ControlBusqueda from GetBusquedas.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.Q;
using System.Collections.Generic;
using System.Data;

namespace BackendPortal.BLL
{
    public static class BusquedasBLL
    {
        public static DataTable GetExcelBusquedas(QBusquedas q)
        {
            return BusquedasDAL.GetExcelBusquedas(q);
        }

        public static IList<ControlBusqueda> GetBusquedas(QBusquedas q)
        {
            return BusquedasDAL.GetBusquedas(q);
        }
    }
}
