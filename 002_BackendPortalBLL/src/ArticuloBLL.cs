/*
 * Exposes article operations as static methods that each forward their arguments to the matching
 * ArticuloDAL method and return its value as is. Listing and the DataTable query both take a
 * QBusqueda, and tags are handled as a pair of strings. The class keeps no state, so its methods
 * can be called in any order.
 */
using System.Collections.Generic;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using System.Data;
using BackendPortal.DAL;

namespace BackendPortal.BLL
{
    public class ArticuloBLL
    {
        public static ArticuloDTO GetArticuloByID(int idArticulo)
        {
            return ArticuloDAL.GetArticuloByID(idArticulo);
        }
        public static IList<ArticuloDTO> GetArticulos(QBusqueda busqueda)
        {
            return ArticuloDAL.GetArticulos(busqueda);
        }

        public static int EliminarArticulo(ArticuloDTO articulo)
        {
            return ArticuloDAL.EliminarArticulo(articulo);
        }
        /// <summary>
        /// habilitado is an int rather than a bool and goes to the DAL with no range check, so any
        /// value passes through.
        /// </summary>
        public static int HabilitarArticulo(int idArticulo, int habilitado)
        {
            return ArticuloDAL.HabilitarArticulo(idArticulo, habilitado);
        }
        public static int InsertArticulo(ArticuloDTO articulo)
        {
            return ArticuloDAL.InsertArticulo(articulo);
        }
        public static int UpdateArticulo(ArticuloDTO articulo)
        {
            return ArticuloDAL.UpdateArticulo(articulo);
        }

        public static int NormalizarPicture(int idArticulo, string nuevoNombre)
        {
            return ArticuloDAL.NormalizarPicture(idArticulo, nuevoNombre);
        }

        public static DataTable GetDataTableCompletoByArticulos(QBusqueda busqueda)
        {
            return ArticuloDAL.GetDataTableCompletoByArticulos(busqueda);
        }

        public static IList<Basic> ObtenerTags()
        {
            return ArticuloDAL.ObtenerTags();
        }

        /// <summary>
        /// InsertTag does not call ValidarTag. The two are separate calls with the same pair of
        /// arguments, so any order between them is left to the caller.
        /// </summary>
        public static bool InsertTag(string tag_es, string tag_en)
        {
            return ArticuloDAL.InsertTag(tag_es, tag_en);
        }

        public static bool ValidarTag(string tag_es, string tag_en)
        {
            return ArticuloDAL.ValidarTag(tag_es, tag_en);
        }
    }
}
