/*
 * Forwards a user lookup by login and a credential check to GeneralDAL, returning the boolean
 * unchanged and doing no checking here.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;

namespace BackendPortal.BLL
{
    public class GeneralBLL:BaseBLL{

        public static Persona ObtenerUsuarioPorIniciales(string login)
        {
            return GeneralDAL.ObtenerUsuarioPorIniciales(login);
        }

        public static bool CredencialesValidas(string usuario, string contrasena)
        {
            return GeneralDAL.CredencialesValidas(usuario, contrasena);
        }

    }
}
