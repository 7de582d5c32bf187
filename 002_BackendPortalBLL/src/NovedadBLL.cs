/*
 * Pass-through from callers to NovedadDAL for news items. It covers search by QBusquedaNovedad,
 * the types list, a single fetch, insert, bulk insert, update, enable, delete, image rename and a
 * DataTable export. No logic is added, so behavior on missing ids or failed writes is that of
 * NovedadDAL.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;
using System.Data;

namespace BackendPortal.BLL
{
    public class NovedadBLL
    {
        public static IList<NovedadDTO> GetNovedades(QBusquedaNovedad busqueda)
        {
            return NovedadDAL.GetNovedades(busqueda);
        }

        public static IList<Basic> ObtenerTipos()
        {
            return NovedadDAL.ObtenerTipos();
        }

        public static int EliminarNovedad(NovedadDTO novedad)
        {
            return NovedadDAL.EliminarNovedad(novedad);
        }

        public static NovedadDTO GetNovedadByID(int idNovedad)
        {
            return NovedadDAL.GetNovedadByID(idNovedad);

        }

        public static int InsertNovedad(NovedadDTO Novedad)
        {
            return NovedadDAL.InsertNovedad(Novedad);
        }

        /// <summary>
        /// The bulk insert sends the whole list in one call and returns a bool, unlike the single
        /// insert, which returns an int.
        /// </summary>
        public static bool InsertNovedades(IList<NovedadDTO> List)
        {
            return NovedadDAL.InsertNovedades(List);
        }

        public static int UpdateNovedad(NovedadDTO Novedad)
        {
            return NovedadDAL.UpdateNovedad(Novedad);
        }

        public static int NormalizarImagen(int idNovedad, string nuevoNombre)
        {
            return NovedadDAL.NormalizarImagen(idNovedad, nuevoNombre);
        }

        public static int HabilitarNovedad(NovedadDTO novedad)
        {
            return NovedadDAL.HabilitarNovedad(novedad);
        }

        /// <summary>
        /// Takes the same search object as GetNovedades but returns an untyped DataTable instead of
        /// DTOs.
        /// </summary>
        public static DataTable GetDataTableCompletoByNovedades(QBusquedaNovedad busqueda)
        {
            return NovedadDAL.GetDataTableCompletoByNovedades(busqueda);
        }
    }
}
