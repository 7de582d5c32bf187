/*
 * Passes ranking requests straight to RankingDAL: the grid listing for a QRanking filter, the
 * visibility toggle, deletion, the area and date combo lists, a single lookup, insert, update, a
 * full DataTable for a filter and picture renaming. No method adds checks or transformations, so
 * every input, including a null filter, reaches the data layer as given and its result comes back
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using System.Data;

namespace BackendPortal.BLL
{
    public class RankingBLL : BaseBLL
    {
        public static IList<RankingBasicDTO> ObtenerRankingsGrilla(QRanking q)
        {
            return RankingDAL.ObtenerRankingsGrilla(q);
        }

        public static int SetVisible(int id, int state)
        {
            return RankingDAL.SetVisible(id, state);
        }

        public static int EliminarRankingById(int id, string userID)
        {
            return RankingDAL.EliminarRankingById(id, userID);
        }

        public static IList<Basic> LlenarComboAreas()
        {   
            return RankingDAL.LlenarComboAreas();
        }

        public static IList<Basic> LlenarComboFechas()
        {
            return RankingDAL.LlenarComboFechas();
        }

        /// <summary>
        /// The id is nullable and forwarded as is, so handling of a null id is left to RankingDAL.
        /// </summary>
        public static RankingAltaDTO GetRankingById(int? id)
        {
            return RankingDAL.GetRankingById(id);
        }

        public static int Insert(RankingAltaDTO r)
        {
            return RankingDAL.Insert(r);
        }

        public static int Update(RankingAltaDTO r)
        {
            return RankingDAL.Update(r);
        }

        public static DataTable GetDataTableCompletoByRanking(QRanking q)
        {
            return RankingDAL.GetDataTableCompletoByRanking(q);
        }

        public static int NormalizarPicture(int id, string newName)
        {
            return RankingDAL.NormalizarPicture(id, newName);
        }

    }
}
