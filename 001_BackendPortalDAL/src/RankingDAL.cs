/*
 * Static wrappers around the ranking stored procedures. Each call builds its own
 * ConnectionFunctions, copies its arguments or DTO fields into named input parameters, and runs
 * one procedure by name. Reads go through Select<T> and come back as mapped lists, or as the first
 * row for a single ranking. Writes go through Update or Insert and return an int. The class has no
 * fields, so calls share no state and need no order. Within one call, every parameter is added
 * before the procedure runs. The export builds its parameters by reflection and returns a raw
 * DataTable.
 */
using System.Collections.Generic;
using System.Linq;
using SQLDBConnection;
using BackendPortal.Models;
using BackendPortal.Models.Q;
using BackendPortal.Models.DTO;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

namespace BackendPortal.DAL
{
    public class RankingDAL
    {
        /// <summary>
        /// The grid sends only four QRanking values: areas, the date range and Diversidad. The
        /// export below sends every QRanking property. A new QRanking filter therefore reaches the
        /// export at once, but reaches this grid only after an AddParam line is added here.
        /// </summary>
        public static IList<RankingBasicDTO> ObtenerRankingsGrilla(QRanking q)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("areas", q.Areas, ParameterDirection.Input);
            oCn.AddParam("fechaDesde", q.FechaDesde, ParameterDirection.Input);
            oCn.AddParam("fechaHasta", q.FechaHasta, ParameterDirection.Input);
            oCn.AddParam("Diversidad", q.Diversidad, ParameterDirection.Input);

            return oCn.Select<RankingBasicDTO>(@"SP_Backend_Rankings_Get");
        }

        /// <summary>
        /// state is passed through unchecked, so what its values mean is settled only by the
        /// procedure.
        /// </summary>
        public static int SetVisible(int id, int state)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("id", id, ParameterDirection.Input);
            oCn.AddParam("state", state, ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Rankings_SetVisible");
        }

        /// <summary>
        /// The caller's userID is sent together with the ranking id. The result is the int returned
        /// by Update.
        /// </summary>
        public static int EliminarRankingById(int id, string userID)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("id", id, ParameterDirection.Input);
            oCn.AddParam("userID", userID, ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Rankings_EliminarRankingById");
        }

        /// <summary>
        /// Has no parameters and returns the rows for the areas combo mapped into Basic.
        /// </summary>
        public static IList<Basic> LlenarComboAreas()
        {
            ConnectionFunctions cn = new ConnectionFunctions();

            return cn.Select<Basic>(@"SP_Backend_Rankings_GetAreas");
        }

        /// <summary>
        /// Has no parameters and returns the rows for the dates combo mapped into Basic.
        /// </summary>
        public static IList<Basic> LlenarComboFechas()
        {
            ConnectionFunctions cn = new ConnectionFunctions();

            return cn.Select<Basic>(@"SP_Backend_Rankings_GetFechas");
        }

        /// <summary>
        /// id is nullable and is sent even when null. FirstOrDefault yields null when the procedure
        /// returns no row, so callers must handle a null DTO.
        /// </summary>
        public static RankingAltaDTO GetRankingById(int? id)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("id", id, ParameterDirection.Input);

            return oCn.Select<RankingAltaDTO>(@"SP_Backend_Rankings_GetRankingById").FirstOrDefault();
        }

        /// <summary>
        /// The new id is read from the RetParam output parameter. The user and link inserts in this
        /// layer use AddIdentityParam and IdentityValue instead.
        /// </summary>
        public static int Insert(RankingAltaDTO r)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("title_es", r.Title_Es, ParameterDirection.Input);
            oCn.AddParam("title_en", r.Title_En, ParameterDirection.Input);
            oCn.AddParam("description_es", r.Description_Es, ParameterDirection.Input);
            oCn.AddParam("description_en", r.Description_En, ParameterDirection.Input);
            oCn.AddParam("year", r.Year, ParameterDirection.Input);
            oCn.AddParam("order", r.Order, ParameterDirection.Input);
            oCn.AddParam("userup", r.UserUp, ParameterDirection.Input);
            oCn.AddParam("dateup", r.DateUp, ParameterDirection.Input);
            oCn.AddParam("areas", r.Areas, ParameterDirection.Input);
            oCn.AddParam("image", r.Image, ParameterDirection.Input);
            oCn.AddParam("slug", r.Slug, ParameterDirection.Input);
            oCn.AddParam("Diversidad", r.Diversidad, ParameterDirection.Input);
            // The 0 is only the initial value of the output slot. It has to be registered before
            // Insert runs, or ReturnValue has nothing to report.
            oCn.AddParam("RetParam", 0, ParameterDirection.Output);

            // The value comes from ReturnValue (the "RetParam" output declared above), not
            // IdentityValue. The (int) cast unboxes, so it throws if ReturnValue is null or not a
            // boxed int.
            oCn.Insert(@"SP_Backend_Rankings_InsertRanking");

            return (int)oCn.ReturnValue;
        }
        
        /// <summary>
        /// Sends the same fields as Insert plus id. The audit pair changes from userup/dateup to
        /// userEdition/dateEdition, and nothing here fills those, so the DTO must already carry
        /// them.
        /// </summary>
        public static int Update(RankingAltaDTO r)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("id", r.Id, ParameterDirection.Input);
            oCn.AddParam("title_es", r.Title_Es, ParameterDirection.Input);
            oCn.AddParam("title_en", r.Title_En, ParameterDirection.Input);
            oCn.AddParam("description_es", r.Description_Es, ParameterDirection.Input);
            oCn.AddParam("description_en", r.Description_En, ParameterDirection.Input);
            oCn.AddParam("year", r.Year, ParameterDirection.Input);
            oCn.AddParam("order", r.Order, ParameterDirection.Input);
            oCn.AddParam("userEdition", r.UserEdition, ParameterDirection.Input);
            oCn.AddParam("dateEdition", r.DateEdition, ParameterDirection.Input);
            oCn.AddParam("areas", r.Areas, ParameterDirection.Input);
            oCn.AddParam("image", r.Image, ParameterDirection.Input);
            oCn.AddParam("slug", r.Slug, ParameterDirection.Input);
            oCn.AddParam("Diversidad", r.Diversidad, ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Rankings_UpdateRanking");
        }

        public static DataTable GetDataTableCompletoByRanking(QRanking q)
        {
            ConnectionFunctions cn = new ConnectionFunctions();

            // Every public property of QRanking becomes a parameter with exactly the property's
            // name, including properties left null. Adding or renaming a QRanking property
            // therefore changes the inputs the export procedure receives. Example: a q with only
            // Areas set still sends FechaDesde, FechaHasta, Diversidad and any other properties.
            foreach (var item in typeof(QRanking).GetProperties())
            {
                cn.AddParam(item.Name, item.GetValue(q, null), ParameterDirection.Input);
            }

            return cn.SelectQuery("SP_Backend_Rankings_ExportacionCompleta_Get");
        }

        /// <summary>
        /// Sends only the ranking id and the new image file name. No file is touched here.
        /// </summary>
        public static int NormalizarPicture(int id, string newName)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("id", id, ParameterDirection.Input);
            oCn.AddParam("newName", newName, ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Ranking_UpdateNombreImagen");
        }
    }
}
