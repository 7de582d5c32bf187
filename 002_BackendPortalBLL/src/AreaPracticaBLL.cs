/*
 * Passes area-of-practice reads and writes straight to AreaPracticaDAL. The class adds no checks
 * or changes of its own, so every result comes back from the DAL call unchanged.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;
using BackendPortal.Models.Q;
using System.Linq.Expressions;

namespace BackendPortal.BLL
{
    /// <summary>
    /// Inherits BaseBLL, so callers can also reach its reflection-built GetEntity queries through
    /// this class. The methods declared here do not call them.
    /// </summary>
    public class AreaPracticaBLL : BaseBLL
    {
        public static IList<AreaPracticaDTO> GetAreasPracticas()
        {
            return AreaPracticaDAL.GetAreasPracticas();
        }

        public static AreaPracticaDTO GetAreaPracticaByID(int idAreaPractica)
        {
            return AreaPracticaDAL.GetAreaPracticaByID(idAreaPractica);
        }

        public static int EliminarAreaPractica(AreaPracticaDTO areaPractica)
        {
            return AreaPracticaDAL.EliminarAreaPractica(areaPractica);
        }
        public static IList<Basic> ObtenerAreasPracticas()
        {
            return AreaPracticaDAL.ObtenerAreasPracticas();
        }
        public static IList<Basic> ObtenerResponsables()
        {
            return AreaPracticaDAL.ObtenerResponsables();
        }

        public static bool InsertAreaPractica(AreaPracticaDTO areaPractica)
        {
            return AreaPracticaDAL.InsertAreaPractica(areaPractica);
        }

        public static int UpdateAreaPractica(AreaPracticaDTO areaPractica)
        {
            return AreaPracticaDAL.UpdateAreaPractica(areaPractica);
        }

        /// <summary>
        /// The id is passed beside the items as a separate argument. Nothing here sets it on the
        /// items or checks the list for null or emptiness before the DAL gets it.
        /// </summary>
        public static bool InsertItems(List<AreaPracticaItem> items, int id)
        {
            return AreaPracticaDAL.InsertItems(items, id);
        }

        public static IList<AreaPracticaItem> GetItemsByArea(int idArea)
        {
            return AreaPracticaDAL.GetItemsByArea(idArea);
        }
    }
}
