/*
 * Writes user records through three stored procedures: delete by id, insert and update. Each call
 * uses its own ConnectionFunctions. Insert reads the new key from an identity parameter registered
 * before the call, while delete and update return the int from Update. Clave is sent exactly as it
 * is held on the Usuarios object; nothing here transforms it.
 */
using BackendPortal.Models;
using SQLDBConnection;
using BackendPortal.Models.Q;
using System.Data;
using System.Data.Common;
using BackendPortal.Models.DTO;

namespace BackendPortal.DAL
{
    public class UsuariosDAL 
    {
               /// <summary>
               /// Método para eliminar el registro por ID
               /// </summary>
        public static int Eliminar(int id, string usuarioEdicion)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // The delete runs through Update like the other writes, with the editing user sent
            // next to idUsuario.
            oCn.AddParam("idUsuario", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", usuarioEdicion, System.Data.ParameterDirection.Input);
            return oCn.Update(@"SP_Backend_Usuarios_DeleteByID");
        }

        /// <summary>
        /// Método para insertar un registro
        /// </summary>
        public static int Insertar(Usuarios Usuarios)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            oCn.AddParam("Nombre", Usuarios.Nombre, System.Data.ParameterDirection.Input);
            oCn.AddParam("Apellido", Usuarios.Apellido, System.Data.ParameterDirection.Input);
            oCn.AddParam("Email", Usuarios.Email, System.Data.ParameterDirection.Input);
            oCn.AddParam("Usuario", Usuarios.Usuario, System.Data.ParameterDirection.Input);
            oCn.AddParam("Clave", Usuarios.Clave, System.Data.ParameterDirection.Input);
            oCn.AddParam("EsAdmin", Usuarios.EsAdmin, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioAlta", Usuarios.UsuarioAlta, System.Data.ParameterDirection.Input);
            // The identity parameter must be added before Insert so IdentityValue is set
            // afterwards. The (int) cast unboxes, so it throws if IdentityValue is null or is not
            // a boxed int.
            oCn.AddIdentityParam();

            oCn.Insert(@"SP_Backend_Usuarios_Insert");

            return (int)oCn.IdentityValue;
        }

        /// <summary>
        /// Método para actualizar el registro
        /// </summary>
        public static int Actualizar(Usuarios Usuarios)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // Sends the same editable fields as Insertar plus idUsuario, with UsuarioEdicion in
            // place of UsuarioAlta.
            oCn.AddParam("idUsuario", Usuarios.idUsuario, System.Data.ParameterDirection.Input);
            oCn.AddParam("Nombre", Usuarios.Nombre, System.Data.ParameterDirection.Input);
            oCn.AddParam("Apellido", Usuarios.Apellido, System.Data.ParameterDirection.Input);
            oCn.AddParam("Email", Usuarios.Email, System.Data.ParameterDirection.Input);
            oCn.AddParam("Usuario", Usuarios.Usuario, System.Data.ParameterDirection.Input);
            oCn.AddParam("Clave", Usuarios.Clave, System.Data.ParameterDirection.Input);
            oCn.AddParam("EsAdmin", Usuarios.EsAdmin, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", Usuarios.UsuarioEdicion, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Usuarios_Update");
        }
    }
}
