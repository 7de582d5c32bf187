/*
 * Serves the Varios list and several single-record content sections: Contacto, Oportunidades,
 * PerfilDeEstudio, Probono, DoingBusiness, Brochure, Paneles, AvisoLegal, Historia and TextosMeta.
 * Reads use the inherited GetEntity with an id or Activo filter and take the first match. Writes
 * are forwarded unchanged to VariosDAL. The Normalizar methods hand VariosDAL a replacement link
 * for the Es or En variant of a DoingBusiness or Brochure record.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.DAL;

namespace BackendPortal.BLL
{
    public class VariosBLL : BaseBLL
    {
        /// <summary>
        /// Only rows whose Activo is true are returned, so deactivated entries drop out of the
        /// list.
        /// </summary>
        public static IList<VariosDTO> ObtenerVarios()
        {
            return GetEntity<Varios, VariosDTO>(XX => XX.Activo == true);
        }

        /// <summary>
        /// When no row has this id, FirstOrDefault gives the default value, so the result is null.
        /// </summary>
        public static Varios ObtenerVariosById(int id)
        {
            return GetEntity<Varios, VariosDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static int Insertar(Varios Varios)
        {
            return VariosDAL.Insertar(Varios);
        }

        public static int Actualizar(Varios Varios)
        {
            return VariosDAL.Actualizar(Varios);
        }

        /// <summary>
        /// Takes the editing user's name along with the id and hands both to VariosDAL.
        /// </summary>
        public static int Eliminar(int Id, string UsuarioEdicion)
        {
            return VariosDAL.Eliminar(Id, UsuarioEdicion);
        }

        /// <summary>
        /// Each ObtenerXById below follows the same pattern. GetEntity filters the entity on id and
        /// maps it to its DTO type, and the first match is returned, or null if none exists.
        /// </summary>
        public static ContactoDTO ObtenerContactoById(int id)
        {
            return GetEntity<Contacto, ContactoDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static OportunidadesDTO ObtenerOportunidadesById(int id)
        {
            return GetEntity<Oportunidades, OportunidadesDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static PerfilDeEstudioDTO ObtenerPerfilDeEstudioById(int id)
        {
            return GetEntity<PerfilDeEstudio, PerfilDeEstudioDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static ProbonoDTO ObtenerProbonoById(int id)
        {
            return GetEntity<Probono, ProbonoDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static DoingBusinessDTO ObtenerDoingBusinessById(int id)
        {
            return GetEntity<DoingBusiness, DoingBusinessDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static BrochureDTO ObtenerBrochureById(int id)
        {
            return GetEntity<Brochure, BrochureDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static PanelesDTO ObtenerPanelesById(int id)
        {
            return GetEntity<Paneles, PanelesDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static AvisoLegalDTO ObtenerAvisoLegalById(int id)
        {
            return GetEntity<AvisoLegal, AvisoLegalDTO>(XX => XX.id == id).FirstOrDefault();
        }
        
        public static HistoriaDTO ObtenerHistoriaById(int id)
        {
            return GetEntity<Historia, HistoriaDTO>(XX => XX.id == id).FirstOrDefault();
        }

        public static TextosMetaDTO ObtenerTextosMetaById(int id)
        {
            return GetEntity<TextosMeta, TextosMetaDTO>(XX => XX.id == id).FirstOrDefault();
        }

        /// <summary>
        /// Each UpdateX method takes the same DTO type that the matching ObtenerXById returns, so a
        /// section can be loaded, edited and sent back. The DTO goes to VariosDAL untouched, with
        /// no validation in this layer.
        /// </summary>
        public static int UpdateContacto(ContactoDTO contactoDTO) {

            return VariosDAL.UpdateContacto(contactoDTO);
        }

        public static int UpdateOportunidades(OportunidadesDTO oportunidadesDTO)
        {
            return VariosDAL.UpdateOportunidades(oportunidadesDTO);
        }
        
        public static int UpdateHistoria(HistoriaDTO historia)
        {
            return VariosDAL.UpdateHistoria(historia);
        }

        public static int UpdatePerfilDeEstudio(PerfilDeEstudioDTO perfilDeEstudioDTO)
        {
            return VariosDAL.UpdatePerfilDeEstudio(perfilDeEstudioDTO);
        }

        public static int UpdateProbono(ProbonoDTO probonoDTO)
        {
            return VariosDAL.UpdateProbono(probonoDTO);
        }

        public static int UpdateDoingBusiness(DoingBusinessDTO doingBusinessDTO)
        {
            return VariosDAL.UpdateDoingBusiness(doingBusinessDTO);
        }

        public static int UpdateBrochure(BrochureDTO brochureDTO)
        {
            return VariosDAL.UpdateBrochure(brochureDTO);
        }

        public static int UpdatePaneles(PanelesDTO panelesDTO)
        {
            return VariosDAL.UpdatePaneles(panelesDTO);
        }

        public static int UpdateAvisoLegal(AvisoLegalDTO avisoLegalDTO)
        {
            return VariosDAL.UpdateAvisoLegal(avisoLegalDTO);
        }

        public static int UpdateTextosMeta(TextosMetaDTO textosMetaDTO)
        {
            return VariosDAL.UpdateTextosMeta(textosMetaDTO);
        }
                
        /// <summary>
        /// The four Normalizar methods differ only in which record type and which Es or En variant
        /// they target. The id selects the record, and newLink is handed to VariosDAL as given.
        /// </summary>
        public static int NormalizarDoingBusinessEs(int id, string newLink)
        {
            return VariosDAL.NormalizarDoingBusinessEs(id, newLink);
        } 

        public static int NormalizarDoingBusinessEn(int id, string newLink)
        {
            return VariosDAL.NormalizarDoingBusinessEn(id, newLink);
        }

        public static int NormalizarBrochureEs(int id, string newLink)
        {
            return VariosDAL.NormalizarBrochureEs(id, newLink);
        }
        public static int NormalizarBrochureEn(int id, string newLink)
        {
            return VariosDAL.NormalizarBrochureEn(id, newLink);
        }
    }
}
