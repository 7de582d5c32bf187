/*
 * Forwards case-study listing, lookup, insert, update, delete, visibility and file-name changes to
 * CasosDeEstudioDAL unchanged. Listing returns DTOs, while lookup by id returns the CasoDeEstudio
 * model, the same type that insert and update take.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public class CasosDeEstudioBLL
    {
        public static IList<CasoDeEstudioDTO> GetCasosEstudio()
        {
            return CasosDeEstudioDAL.GetCasosEstudio();
        }

        public static CasoDeEstudio GetCasoEstudioById(int IdCaso)
        {
            return CasosDeEstudioDAL.GetCasoEstudioById(IdCaso);
        }

        /// <summary>
        /// Delete, insert and update pass a UserId along with the data, while Habilitar and the
        /// Normalizar methods take none.
        /// </summary>
        public static int Eliminar(int IdCaso, string UserId)
        {
            return CasosDeEstudioDAL.Eliminar(IdCaso, UserId);
        }

        public static int Habilitar(int IdCaso, int Visible)
        {
            return CasosDeEstudioDAL.Habilitar(IdCaso, Visible);
        }
        public static int InsertCasoDeEstudio(CasoDeEstudio caso, string UserId)
        {
            return CasosDeEstudioDAL.InsertCasoDeEstudio(caso, UserId);
        }
        public static int UpdateCasoDeEstudio(CasoDeEstudio caso, string UserId)
        {
            return CasosDeEstudioDAL.UpdateCasoDeEstudio(caso, UserId);
        }

        /// <summary>
        /// idioma is passed as a plain string with no check, so the DAL receives it exactly as
        /// given.
        /// </summary>
        public static int NormalizarAdjunto(int IdCaso, string NewLink, string idioma)
        {
            return CasosDeEstudioDAL.NormalizarAdjunto(IdCaso, NewLink, idioma);
        }

        public static int NormalizarPicture(int IdCaso, string NewLink)
        {
            return CasosDeEstudioDAL.NormalizarPicture(IdCaso, NewLink);
        }
    }
}
