/*
 * Looks up a person by login and checks a user-and-password pair, each through one stored
 * procedure on a new ConnectionFunctions.
 */
using System.Collections.Generic;
using System.Linq;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System.Data;
using System.Data.Common;

namespace BackendPortal.DAL
{
    public class GeneralDAL
    {
        /// <summary>
        /// FirstOrDefault yields the first matching row, or default when nothing matches.
        /// </summary>
        public static Persona ObtenerUsuarioPorIniciales(string login)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("login", login, ParameterDirection.Input);
            return Cnn.Select<Persona>("SP_GetPersonaByIniciales", null).FirstOrDefault();
        }
        /// <summary>
        /// Counts as valid only when the procedure's scalar result is exactly 1; 0, 2 or any other
        /// value gives false.
        /// </summary>
        public static bool CredencialesValidas(string usuario, string contrasena)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Usuario", usuario, ParameterDirection.Input);
            Cnn.AddParam("Clave", contrasena, ParameterDirection.Input);
            return Cnn.SelectEscalar<int>("SP_Backend_Usuario_ComprobarCredenciales", null) == 1;
        }
    }
}
