/*
 * Manages VinculosInternacionales records. The list and the combo come from
 * VinculosInternacionalesDAL, and a single record is read through the inherited GetEntity with an
 * id filter. Inserts, updates, deletes and attachment normalization are forwarded to the DAL,
 * along with the acting user's name where the signature asks for it.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.DAL;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public class VinculosInternacionalesBLL : BaseBLL
    {
        public static IList<VinculosInternacionalesDTO> ObtenerVinculosInternacionales()
        {
            return VinculosInternacionalesDAL.ObtenerVinculosInternacionales();
        }

        public static VinculosInternacionales ObtenerVinculosInternacionalesById(int id)
        {
            // Unlike the list, which comes from the DAL as DTOs, this read uses GetEntity to
            // return the entity type itself. It yields null when no row has the id.
            return GetEntity<VinculosInternacionales, VinculosInternacionales>(XX => XX.id == id).FirstOrDefault();
        }

        public static int Insertar(VinculosInternacionales  vinculosInternacionales, string usuarioAlta)
        {
            return VinculosInternacionalesDAL.Insertar(vinculosInternacionales, usuarioAlta);
        }

        public static int Actualizar(VinculosInternacionales vinculosInternacionales, string usuarioEdicion)
        {
            return VinculosInternacionalesDAL.Actualizar(vinculosInternacionales, usuarioEdicion);
        }

        public static int NormalizarAdjuntoVinculosInternacionales(VinculosInternacionales vinculosInternacionales)
        {
            return VinculosInternacionalesDAL.NormalizarAdjuntoVinculosInternacionales(vinculosInternacionales);
        }

        public static int Eliminar(int Id, string UsuarioEdicion)
        {
            return VinculosInternacionalesDAL.Eliminar(Id,UsuarioEdicion);
        }

        public static IList<Basic> GetComboVinculos()
        {
            return VinculosInternacionalesDAL.GetComboVinculos();
        }
    }
}
