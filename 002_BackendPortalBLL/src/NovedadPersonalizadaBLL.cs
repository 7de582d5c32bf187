/*
 * Forwards every call for personalized news items to NovedadPersonalizadaDAL without change. It
 * covers fetch by id, search with the generic QBusqueda, delete, enable, insert, update, picture
 * rename and a full DataTable. The class holds no state and declares no base class, so all reads
 * go through the DAL rather than the shared GetEntity lookup.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;
using System.Data;

namespace BackendPortal.BLL
{
     public class  NovedadPersonalizadaBLL
    {
        public static NovedadPersonalizadaDTO GetNovedadPersonalizadaByID(int idNovedadPersonalizada)
        {
            return NovedadPersonalizadaDAL.GetNovedadPersonalizadaByID(idNovedadPersonalizada);
        }

        public static IList<NovedadPersonalizadaDTO> GetNovedadPersonalizadas(QBusqueda busqueda)
        {
            return NovedadPersonalizadaDAL.GetNovedadPersonalizadas(busqueda);
        }

        /// <summary>
        /// Delete receives the whole DTO, while enable below receives only the id and an int flag.
        /// </summary>
        public static int EliminarNovedadPersonalizada(NovedadPersonalizadaDTO NovedadPersonalizada)
        {
            return NovedadPersonalizadaDAL.EliminarNovedadPersonalizada(NovedadPersonalizada);
        }

        public static int HabilitarNovedadPersonalizada(int idNovedadPersonalizada, int habilitado)
        {
            return NovedadPersonalizadaDAL.HabilitarNovedadPersonalizada(idNovedadPersonalizada, habilitado);
        }

        public static int InsertNovedadPersonalizada(NovedadPersonalizadaDTO NovedadPersonalizada)
        {
            return NovedadPersonalizadaDAL.InsertNovedadPersonalizada(NovedadPersonalizada);
        }

        public static int UpdateNovedadPersonalizada(NovedadPersonalizadaDTO NovedadPersonalizada)
        {
            return NovedadPersonalizadaDAL.UpdateNovedadPersonalizada(NovedadPersonalizada);
        }

        /// <summary>
        /// Only passes the new picture name to the data layer; no file is touched in this method.
        /// </summary>
        public static int NormalizarPicture(int idNovedadPersonalizada, string nuevoNombre)
        {
            return NovedadPersonalizadaDAL.NormalizarPicture(idNovedadPersonalizada, nuevoNombre);
        }

        /// <summary>
        /// Uses the same QBusqueda as the list search and returns the rows as a DataTable.
        /// </summary>
        public static DataTable GetDataTableCompletoByNovedadPersonalizadas(QBusqueda busqueda)
        {
            return NovedadPersonalizadaDAL.GetDataTableCompletoByNovedadPersonalizadas(busqueda);
        }
    }
}
