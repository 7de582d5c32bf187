/*
 * Static facade over PremioDAL for awards. It offers a filtered grid via QPremio, delete by id
 * with the acting user id, a visibility toggle, area and date combos, fetch, insert, update,
 * picture rename, and a DataTable built from the same QPremio.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public static class PremioBLL
    {
        public static IList<PremioGrillaDTO> GetPremiosGrilla(QPremio q)
        {
            return PremioDAL.GetPremiosGrilla(q);
        }
        public static int EliminarPremioById(int id, string UserID)
        {
            return PremioDAL.EliminarPremioById(id, UserID);
        }
        public static int SetVisible(int id, int state)
        {
            return PremioDAL.SetVisible(id, state);
        }
        public static IList<Basic> LlenarComboAreas()
        {
            return PremioDAL.LlenarComboAreas();
        }
        public static IList<Basic> LlenarComboFechas()
        {
            return PremioDAL.LlenarComboFechas();
        }
        /// <summary>
        /// id is nullable and passed on as given; how a null is handled is left to PremioDAL.
        /// </summary>
        public static PremioAltaDTO GetPremioById(int? id)
        {
            return PremioDAL.GetPremioById(id);
        }
        public static int Update (PremioAltaDTO p)
        {
            return PremioDAL.Update(p);
        }
        public static int Insert(PremioAltaDTO p)
        {
            return PremioDAL.Insert(p);
        }
        public static int NormalizarPicture(int id, string newName)
        {
            return PremioDAL.NormalizarPicture(id, newName);
        }
        /// <summary>
        /// Takes the same QPremio as GetPremiosGrilla, so one filter object drives both the grid
        /// and this DataTable.
        /// </summary>
        public static System.Data.DataTable GetDataTableCompletoPremio(QPremio q)
        {
            return PremioDAL.GetDataTableCompletoPremio(q);
        }
    }
}
