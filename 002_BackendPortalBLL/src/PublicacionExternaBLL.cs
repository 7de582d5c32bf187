/*
 * Forwards external publication requests to PublicacionExternaDAL. It covers fetch by id, search
 * with QBusqueda, delete, enable, single and bulk insert, update and a full DataTable. It keeps no
 * state and adds no checks, so every result comes straight from the data layer.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;
using System.Data;

namespace BackendPortal.BLL
{
    public class PublicacionExternaBLL
    {
        public static PublicacionExternaDTO GetPublicacionExternaByID(int idPublicacionExterna)
        {
            return PublicacionExternaDAL.GetPublicacionExternaByID(idPublicacionExterna);
        }

        public static IList<PublicacionExternaDTO> GetPublicacionExternas(QBusqueda busqueda)
        {
            return PublicacionExternaDAL.GetPublicacionExternas(busqueda);
        }

        public static int EliminarPublicacionExterna(PublicacionExternaDTO PublicacionExterna)
        {
            return PublicacionExternaDAL.EliminarPublicacionExterna(PublicacionExterna);
        }

        /// <summary>
        /// habilitado is an int and is passed on unchanged.
        /// </summary>
        public static int HabilitarPublicacionExterna(int idPublicacionExterna, int habilitado)
        {
            return PublicacionExternaDAL.HabilitarPublicacionExterna(idPublicacionExterna, habilitado);
        }

        public static int InsertPublicacionExterna(PublicacionExternaDTO PublicacionExterna)
        {
            return PublicacionExternaDAL.InsertPublicacionExterna(PublicacionExterna);
        }

        /// <summary>
        /// The list goes to the DAL in one call, and a single bool comes back for the whole batch
        /// rather than one result per item.
        /// </summary>
        public static bool InsertPublicacionesExternas(IList<PublicacionExternaDTO> list)
        {
            return PublicacionExternaDAL.InsertPublicacionesExternas(list);
        }

        public static int UpdatePublicacionExterna(PublicacionExternaDTO PublicacionExterna)
        {
            return PublicacionExternaDAL.UpdatePublicacionExterna(PublicacionExterna);
        }

        /// <summary>
        /// Shares the QBusqueda search object with GetPublicacionExternas but returns a DataTable
        /// instead of DTOs.
        /// </summary>
        public static DataTable GetDataTableCompletoByPublicacionExternas(QBusqueda busqueda)
        {
            return PublicacionExternaDAL.GetDataTableCompletoByPublicacionExternas(busqueda);
        }
    }
}
