/*
 * Reads, filters, exports and edits awards through named database procedures, each call using a
 * new ConnectionFunctions. Grid and export queries take their filters from a QPremio, and combo
 * lists return Basic rows. Insert and Update pass the whole PremioAltaDTO to generic calls instead
 * of adding parameters one by one.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using SQLDBConnection;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BackendPortal.DAL
{
    public static class PremioDAL
    {
        #region Metodos Premio

        /// <summary>
        /// Passes the four QPremio filters as lowercase-named parameters; any empty filter is
        /// passed on unchanged.
        /// </summary>
        public static IList<PremioGrillaDTO> GetPremiosGrilla(QPremio q)
        {
            var connFunctions = new ConnectionFunctions();

            connFunctions.AddParam("areas", q.Areas);
            connFunctions.AddParam("fechaDesde", q.FechaDesde);
            connFunctions.AddParam("fechaHasta", q.FechaHasta);
            connFunctions.AddParam("diversidad", q.Diversidad);

            return connFunctions.Select<PremioGrillaDTO>("SP_Backend_Premios_Get");
        }

        /// <summary>
        /// Sends the user id along with the award id and returns the affected-row count.
        /// </summary>
        public static int EliminarPremioById(int id, string UserID)
        {
            var connFunctions = new ConnectionFunctions();

            connFunctions.AddParam("id", id);
            connFunctions.AddParam("user", UserID);

            return connFunctions.Update("SP_Backend_Premios_EliminarPremioById");
        }

        /// <summary>
        /// State is an int rather than a bool, and it is forwarded as is.
        /// </summary>
        public static int SetVisible(int id, int state)
        {
            var connFunctions = new ConnectionFunctions();

            connFunctions.AddParam("id", id);
            connFunctions.AddParam("state", state);

            return connFunctions.Update("SP_Backend_Premios_SetVisible");
        }

        #endregion

        #region Metodos Auxiliares

        public static IList<Basic> LlenarComboAreas()
        {
            var connFunctions = new ConnectionFunctions();
            return connFunctions.Select<Basic>("SP_Backend_Premio_GetAreas");
        }

        public static IList<Basic> LlenarComboFechas()
        {
            var connFunctions = new ConnectionFunctions();
            return connFunctions.Select<Basic>("SP_Backend_Premio_GetFechas");
        }

        /// <summary>
        /// A null id is forwarded unchanged, and FirstOrDefault gives null when no row comes back.
        /// </summary>
        public static PremioAltaDTO GetPremioById(int? id)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("id", id);
            return connFunctions.Select<PremioAltaDTO>("SP_Backend_Premio_GetPremioById")
                .FirstOrDefault();
        }

        #endregion

        #region Métodos de Manejo de BD

        public static int Update(PremioAltaDTO p)
        {
            var connFunctions = new ConnectionFunctions();
            // No AddParam calls are made; the parameters come from the DTO passed to the generic
            // Update<PremioAltaDTO>.
            return connFunctions.Update<PremioAltaDTO>("SP_Backend_Premio_UpdatePremio", p);
        }

        public static int Insert(PremioAltaDTO p)
        {
            var connFunctions = new ConnectionFunctions();
            return connFunctions.Insert<PremioAltaDTO>("SP_Backend_Premio_InsertPremio", p);
        }
        #endregion

        /// <summary>
        /// Changes only the stored image name and returns the affected-row count.
        /// </summary>
        public static int NormalizarPicture(int id, string newName)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("id", id);
            connFunctions.AddParam("newName", newName);
            return connFunctions.Update("SP_Backend_Premio_UpdatePremioImagen");
        }

        /// <summary>
        /// Fill a DataTable with SP
        /// </summary>
        public static DataTable GetDataTableCompletoPremio(QPremio q)
        {
            var connFunctions = new ConnectionFunctions();
            // Unlike GetPremiosGrilla, the export uses capitalized names, leaves out Diversidad,
            // and returns a raw DataTable instead of mapped DTOs.
            connFunctions.AddParam("Areas", q.Areas);
            connFunctions.AddParam("FechaDesde", q.FechaDesde);
            connFunctions.AddParam("FechaHasta", q.FechaHasta);
            return connFunctions.SelectQuery("SP_Backend_Premios_ExportacionCompleta_Get");
        }
    }
}
