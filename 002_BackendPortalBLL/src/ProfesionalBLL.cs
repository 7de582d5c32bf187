/*
 * Business layer for professionals with two read paths. The active list comes from the inherited
 * GetEntity lookup filtered on Activo. The single fetch, combos, speakers and all writes go to
 * ProfesionalDAL. Because the paths are separate, a change to filtering in one does not affect the
 * other, and nothing is validated here.
 */
using BackendPortal.Models.DTO;
using BackendPortal.Models;
using System.Collections.Generic;
using BackendPortal.DAL;

namespace BackendPortal.BLL
{
    public class ProfesionalBLL : BaseBLL
    {
        /// <summary>
        /// Only rows with Activo set to true are mapped to DTOs, and inactive ones are left out.
        /// </summary>
        public static IList<ProfesionalDTO> GetProfesionales()
        {
            return GetEntity<Profesional, ProfesionalDTO>(profesional => profesional.Activo == true);

        }

        public static ProfesionalDTO GetProfesionalByID(int idProfesional)
        {
            return ProfesionalDAL.GetProfesionalByID(idProfesional);
        }

        public static int EliminarProfesional(ProfesionalDTO profesional)
        {
            return ProfesionalDAL.EliminarProfesional(profesional);

        }

        /// <summary>
        /// Returns the DAL's list of publication checks for the given professional id.
        /// </summary>
        public static IList<CheckPublicacionesDTO> ChequearPublicacionesAutor(int profId)
        {
            return ProfesionalDAL.ChequearPublicacionesAutor(profId);
        }

        public static int HabilitarProfesional(int idProfesional, int habilitado)
        {
            return ProfesionalDAL.HabilitarProfesional(idProfesional, habilitado);
        }

        public static IList<Basic> ObtenerProfesionales()
        {
            return ProfesionalDAL.ObtenerProfesionales();
        }
        public static IList<Basic> ObtenerIdiomas()
        {
            return ProfesionalDAL.ObtenerIdiomas();
        }

        public static int InsertProfesional(ProfesionalDTO profesional)
        {
            return ProfesionalDAL.InsertProfesional(profesional);
        }

        public static int UpdateProfesional(ProfesionalDTO profesional)
        {
            return ProfesionalDAL.UpdateProfesional(profesional);
        }

        /// <summary>
        /// The two rename methods store a new file name for the given professional, one for the
        /// picture and one for the VCard.
        /// </summary>
        public static int NormalizarPicture(int idProfesional, string nuevoNombre)
        {
            return ProfesionalDAL.NormalizarPicture(idProfesional, nuevoNombre);
        }

        public static int NormalizarVCard(int idProfesional, string nuevoNombre)
        {
            return ProfesionalDAL.NormalizarVCard(idProfesional, nuevoNombre);
        }

        public static IList<Basic> GetSpeakers()
        {
            return ProfesionalDAL.GetSpeakers();
        }

    }
}
