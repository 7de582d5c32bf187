/*
 * Reads and deletes share records, with each method building its own ConnectionFunctions and
 * calling one stored procedure. The grid and the Excel export take the same QShares range,
 * FechaDesde to FechaHasta. The grid comes back as typed DTOs and the export as a DataTable.
 */
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using SQLDBConnection;
using System.Collections.Generic;
using System.Data;

namespace BackendPortal.DAL
{
    public static class SharesDAL
    {
        public static IList<SharesGrillaDTO> GetSharesGrilla(QShares q)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("FechaDesde", q.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", q.FechaHasta, ParameterDirection.Input);
            return CF.Select<SharesGrillaDTO>("SP_Backend_Shares_GetSharesGrilla", null);
        }

        public static DataTable GetExcelShares(QShares q)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("FechaDesde", q.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", q.FechaHasta, ParameterDirection.Input);
            return CF.SelectQuery("SP_Backend_Shares_GetExcelShares", null);
        }

        /// <summary>
        /// Deletes by a bare id with no editing user, unlike the slide and publication deletes.
        /// </summary>
        public static int DeleteById(int id)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("Id", id, ParameterDirection.Input);
            return CF.Update("SP_Backend_Shares_DeleteById", null);
        }
    }
}
