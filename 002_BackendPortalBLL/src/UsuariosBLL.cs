/*
 * Reads user records through the inherited GetEntity helper with a filter expression, and hands
 * insert, update and delete to UsuariosDAL without extra checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;

namespace BackendPortal.BLL
{
    public class UsuariosBLL : BaseBLL
    {
        public static IList<UsuariosDTO> ObtenerUsuarios()
        {
            return GetEntity<Usuarios, UsuariosDTO>(XX => XX.Activo == true);
        }

        /// <summary>
        /// FirstOrDefault yields null when no user has that idUsuario, so callers must check the
        /// result before using it.
        /// </summary>
        public static Usuarios ObtenerUsuariosById(int id)
        {
            return GetEntity<Usuarios, Usuarios>(XX => XX.idUsuario == id).FirstOrDefault();
        }

        public static int Insertar(Usuarios Usuarios)
        {
            return UsuariosDAL.Insertar(Usuarios);
        }

        public static int Actualizar(Usuarios Usuarios)
        {
            return UsuariosDAL.Actualizar(Usuarios);
        }

        public static int Eliminar(int Id, string UsuarioEdicion)
        {
            return UsuariosDAL.Eliminar(Id, UsuarioEdicion);
        }

    }
}
