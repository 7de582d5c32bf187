using BackendPortal.Models.DTO;
using BackendPortal.Models;
using System.Collections.Generic;
using System.Linq;
using BackendPortal.DAL;

namespace BackendPortal.BLL
{
    /// <summary>
    /// News reads go through the shared lookup; writes go through TordevikNewsDAL.
    /// </summary>
    public class TordevikNewsBLL : BaseBLL
    {
        /// <summary>
        /// Only rows with Activo set to true are listed.
        /// </summary>
        public static IList<TordevikNewsDTO> ObtenerTordevikNews()
        {
            return GetEntity<TordevikNews, TordevikNewsDTO>(XX => XX.Activo == true);
        }
        /// <summary>
        /// The lookup yields a DTO while the declared return type is the entity, so this relies on
        /// the DTO being assignable to TordevikNews. Null when the id is not found.
        /// </summary>
        public static TordevikNews ObtenerTordevikNewsById(int id)
        {
            return GetEntity<TordevikNews, TordevikNewsDTO>(XX => XX.id == id).FirstOrDefault();
        }
        public static int Insertar(TordevikNews tordevikNews)
        {
            return TordevikNewsDAL.Insertar(tordevikNews);
        }
        public static int Actualizar(TordevikNews tordevikNews)
        {
            return TordevikNewsDAL.Actualizar(tordevikNews);
        }
        /// <summary>
        /// The editing user is passed along with the id on delete.
        /// </summary>
        public static int Eliminar(int Id, string UsuarioEdicion)
        {
            return TordevikNewsDAL.Eliminar(Id, UsuarioEdicion);
        }
        public static int HabilitarTordevikNews(int id, int habilitado)
        {
            return TordevikNewsDAL.HabilitarTordevikNews(id, habilitado);
        }
    }
}
