/*
 * Static pass-through to SharesDAL: the same QShares filter yields either grid rows or the
 * DataTable from GetExcelShares, and DeleteById removes one entry by id.
 */
using BackendPortal.DAL;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public static class SharesBLL
    {
        public static IList<SharesGrillaDTO> GetSharesGrilla(QShares q)
        {
            return SharesDAL.GetSharesGrilla(q);
        }
        public static System.Data.DataTable GetExcelShares(QShares q)
        {
            return SharesDAL.GetExcelShares(q);
        }
        public static int DeleteById(int id)
        {
            return SharesDAL.DeleteById(id);
        }
    }
}
