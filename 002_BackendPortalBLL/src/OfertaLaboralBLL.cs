/*
 * Forwards job-offer operations one-to-one to OfertaLaboralDAL: list, enable, delete, insert,
 * fetch by id and update.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public class OfertaLaboralBLL
    {
        public static IList<OfertaLaboralDTO> GetOfertas()
        {
            return OfertaLaboralDAL.GetOfertas();
        }

        /// <summary>
        /// Habilitado is a bool here, whereas several other modules pass the same kind of flag as
        /// an int.
        /// </summary>
        public static int HabilitarOferta(int IdOferta, bool Habilitado)
        {
            return OfertaLaboralDAL.HabilitarOferta(IdOferta, Habilitado);
        }

        public static int EliminarOferta(int IdOferta)
        {
            return OfertaLaboralDAL.EliminarOferta(IdOferta);
        }

        /// <summary>
        /// Insert reports a bool and update reports an int, both straight from the DAL.
        /// </summary>
        public static bool InsertOfertaLaboral(OfertaLaboralDTO oferta)
        {
            return OfertaLaboralDAL.InsertOfertaLaboral(oferta);
        }

        public static OfertaLaboralDTO GetOfertaById(int IdOferta)
        {
            return OfertaLaboralDAL.GetOfertaById(IdOferta);
        }
        public static int UpdateOfertaLaboral(OfertaLaboralDTO oferta)
        {
            return OfertaLaboralDAL.UpdateOfertaLaboral(oferta);
        }
    }
}
