/*
 * Wraps LandingPageDAL for landing pages and campaigns, covering listing, fetching, inserting,
 * updating, toggling visibility, deleting and pinning a page for the app. Each method is a
 * one-line pass-through. Writes that record who made them take a UserId string alongside the
 * entity. Nothing is validated or cached here, so every integer result is exactly what the data
 * layer returns.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public class LandingPageBLL
    {
        public static IList<LandingPageDTO> GetLandingPages()
        {
            return LandingPageDAL.GetLandingPages();
        }

        public static LandingPage GetLandingPageById(int IdLanding)
        {
            return LandingPageDAL.GetLandingPageById(IdLanding);
        }

        public static int InsertLandingPage(LandingPage landing, string UserId)
        {
            return LandingPageDAL.InsertLandingPage(landing, UserId);
        }

        /// <summary>
        /// NormalizarPicture and NormalizarAdjunto store a new link for an existing landing id; the
        /// attachment variant also passes a language string.
        /// </summary>
        public static int NormalizarPicture(int IdLanding, string NewLink)
        {
            return LandingPageDAL.NormalizarPicture(IdLanding, NewLink);
        }

        public static int NormalizarAdjunto(int IdLanding, string NewLink, string idioma)
        {
            return LandingPageDAL.NormalizarAdjunto(IdLanding, NewLink, idioma);
        }

        public static int UpdateLandingPage(LandingPage Landing, string UserId)
        {
            return LandingPageDAL.UpdateLandingPage(Landing, UserId);
        }

        /// <summary>
        /// Visible is an int, not a bool, and is passed on as given.
        /// </summary>
        public static int Habilitar(int IdLanding, int Visible)
        {
            return LandingPageDAL.Habilitar(IdLanding, Visible);
        }

        public static int Eliminar(int IdLanding, string UserId)
        {
            return LandingPageDAL.Eliminar(IdLanding, UserId);
        }

        public static IList<Basic> GetCampanias()
        {
            return LandingPageDAL.GetCampanias();
        }

        public static int InsertCampania(string TxtCampania)
        {
            return LandingPageDAL.InsertCampania(TxtCampania);
        }
        /// <summary>
        /// idLanding is nullable, and a null value is forwarded to the data layer as is.
        /// </summary>
        public static int FijarLandingEnAPP(int? idLanding)
        {
            return LandingPageDAL.FijarLandingEnAPP(idLanding);
        }
    }
}
