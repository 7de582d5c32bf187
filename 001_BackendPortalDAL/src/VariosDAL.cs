/*
 * Writes the site's miscellaneous content blocks through one stored procedure per block: contact
 * mails, opportunities, pro bono, doing-business and brochure files, panels, legal notice,
 * profile, history and meta texts. Most methods copy each DTO field into a named input parameter,
 * add UsuarioEdicion, and return the int from Update. Insertar and Actualizar instead hand the
 * whole Varios object to Insert and Update overloads. The Normalizar methods send one file link
 * together with a row ID. Every call creates its own ConnectionFunctions, so there is no shared
 * state and no required call order.
 */
using SQLDBConnection;
using BackendPortal.Models;
using System.Data;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
namespace BackendPortal.DAL
{
    public class VariosDAL
    {
        /// <summary>
        /// Método para eliminar el registro por ID
        /// </summary>
        public static int Eliminar(int id, string usuarioEdicion)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // The delete goes through Update, with the editing user sent next to the id.
            oCn.AddParam("id", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", usuarioEdicion, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_DeleteByID");
        }

        /// <summary>
        /// Método para insertar un registro
        /// </summary>
        public static int Insertar(Varios Varios)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();
            // No AddParam calls are made here; the Varios object itself is handed to the Insert
            // overload. The identity parameter still has to be added before Insert so that
            // IdentityValue is set. The (int) cast throws if IdentityValue is null or is not a
            // boxed int.
            oCn.AddIdentityParam();

            oCn.Insert(@"SP_Backend_Varios_Insert", Varios);

            return (int)oCn.IdentityValue;
        }

        /// <summary>
        /// Método para actualizar el registro
        /// </summary>
        public static int Actualizar(Varios Varios)
        {

            ConnectionFunctions oCn = new ConnectionFunctions();

            // The whole Varios object goes to the Update overload. No separate id or
            // UsuarioEdicion parameter is added here.
            return oCn.Update(@"SP_Backend_Varios_Update", Varios);
        }

        /// <summary>
        /// Método update contactos
        /// </summary>
        public static int UpdateContacto(ContactoDTO contactoDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // contact_mails is sent as one value, together with the editing user.
            oCn.AddParam("contact_mails", contactoDTO.contact_mails, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", contactoDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_Contacto_Update");
        }

        public static int UpdateOportunidades(OportunidadesDTO oportunidadesDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // Each call sends all five content values at once: both jovenes texts, both panel
            // texts and video. No single language is sent on its own here.
            oCn.AddParam("jovenes_es", oportunidadesDTO.jovenes_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("jovenes_en", oportunidadesDTO.jovenes_en, System.Data.ParameterDirection.Input);
            // The procedure's parameters are named work_at_tordevik_text_*, but they are filled
            // from the DTO's panel_oportunidades_* properties. Renaming either side silently
            // changes what gets written.
            oCn.AddParam("work_at_tordevik_text_es", oportunidadesDTO.panel_oportunidades_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("work_at_tordevik_text_en", oportunidadesDTO.panel_oportunidades_en, System.Data.ParameterDirection.Input);
            // video is sent in the same call as the texts, under its DTO property name.
            oCn.AddParam("video", oportunidadesDTO.video, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", oportunidadesDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);


            return oCn.Update(@"SP_Backend_Varios_Oportunidades_Update");

        }


        public static int UpdateProbono(ProbonoDTO probonoDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // Both pro bono texts go in one call along with the editing user.
            oCn.AddParam("probono_es", probonoDTO.probono_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("probono_en", probonoDTO.probono_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", probonoDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_Probono_Update");

        }

        public static int UpdateDoingBusiness(DoingBusinessDTO doingBusinessDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // Both PDF links and both texts are sent together here. NormalizarDoingBusinessEs and
            // NormalizarDoingBusinessEn below each send just one PDF link with a row ID.
            oCn.AddParam("doing_business_pdf_en", doingBusinessDTO.doing_business_pdf_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("doing_business_pdf_es", doingBusinessDTO.doing_business_pdf_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("doing_business_txt_en", doingBusinessDTO.doing_business_txt_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("doing_business_txt_es", doingBusinessDTO.doing_business_txt_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", doingBusinessDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);

            

            return oCn.Update(@"SP_Backend_Varios_DoingBusiness_Update");

        }


        public static int UpdateBrochure(BrochureDTO brochureDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // Same shape as the doing-business update: one file link and one text per language.
            // Single-link changes go through NormalizarBrochureEs and NormalizarBrochureEn.
            oCn.AddParam("brochure_en", brochureDTO.brochure_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("brochure_es", brochureDTO.brochure_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("brochure_txt_en", brochureDTO.brochure_txt_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("brochure_txt_es", brochureDTO.brochure_txt_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", brochureDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);



            return oCn.Update(@"SP_Backend_Varios_Brochure_Update");

        }


        public static int UpdatePaneles(PanelesDTO panelesDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // Twenty texts are sent in one call, an en/es pair for each of ten panels. Adding a
            // panel means adding the DTO property, both AddParam lines and the procedure
            // parameters together. OportunidadesDTO has properties with the same
            // panel_oportunidades_* names, and UpdateOportunidades sends them under other
            // parameter names.
            oCn.AddParam("panel_areas_en", panelesDTO.panel_areas_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_areas_es", panelesDTO.panel_areas_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_buscador_en", panelesDTO.panel_buscador_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_buscador_es", panelesDTO.panel_buscador_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_contacto_en", panelesDTO.panel_contacto_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_contacto_es", panelesDTO.panel_contacto_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_gallery_en", panelesDTO.panel_gallery_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_gallery_es", panelesDTO.panel_gallery_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_institucional_en", panelesDTO.panel_institucional_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_institucional_es", panelesDTO.panel_institucional_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_mapsite_en", panelesDTO.panel_mapsite_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_mapsite_es", panelesDTO.panel_mapsite_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_novedades_en", panelesDTO.panel_novedades_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_novedades_es", panelesDTO.panel_novedades_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_oportunidades_en", panelesDTO.panel_oportunidades_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_oportunidades_es", panelesDTO.panel_oportunidades_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_profesionales_en", panelesDTO.panel_profesionales_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_profesionales_es", panelesDTO.panel_profesionales_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_publicaciones_en", panelesDTO.panel_publicaciones_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("panel_publicaciones_es", panelesDTO.panel_publicaciones_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", panelesDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);


            return oCn.Update(@"SP_Backend_Varios_Paneles_Update");

        }

        public static int UpdateAvisoLegal(AvisoLegalDTO avisoLegalDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // The legal notice texts in both languages go in one call with the editing user.
            oCn.AddParam("legal_en", avisoLegalDTO.legal_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("legal_es", avisoLegalDTO.legal_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", avisoLegalDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);



            return oCn.Update(@"SP_Backend_Varios_AvisoLegal_Update");

        }

        public static int UpdatePerfilDeEstudio(PerfilDeEstudioDTO perfilDeEstudioDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // The company profile texts in both languages go in one call with the editing user.
            oCn.AddParam("company_profile_en", perfilDeEstudioDTO.company_profile_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("company_profile_es", perfilDeEstudioDTO.company_profile_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", perfilDeEstudioDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);

         

            return oCn.Update(@"SP_Backend_Varios_PerfilDeEstudio_Update");

        }

        public static int UpdateHistoria(HistoriaDTO historia)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // The parameter names start with a capital H while the DTO properties are lower-case.
            // The procedure receives the parameter spelling.
            oCn.AddParam("Historia_es", historia.historia_es, System.Data.ParameterDirection.Input);
            oCn.AddParam("Historia_en", historia.historia_en, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", historia.UsuarioEdicion, System.Data.ParameterDirection.Input);


            return oCn.Update(@"SP_Backend_Varios_Historia_Update");

        }

        public static int UpdateTextosMeta(TextosMetaDTO textosMetaDTO)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            // Only the home-page meta title and description, in both languages, are sent by this
            // method.
            oCn.AddParam("meta_title_es_home", textosMetaDTO.meta_title_es_home, System.Data.ParameterDirection.Input);
            oCn.AddParam("meta_title_en_home", textosMetaDTO.meta_title_en_home, System.Data.ParameterDirection.Input);
            oCn.AddParam("meta_description_es_home", textosMetaDTO.meta_description_es_home, System.Data.ParameterDirection.Input);
            oCn.AddParam("meta_description_en_home", textosMetaDTO.meta_description_en_home, System.Data.ParameterDirection.Input);
            oCn.AddParam("UsuarioEdicion", textosMetaDTO.UsuarioEdicion, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_TextosMeta_Update");

        }


        /// <summary>
        /// Sends only the Spanish PDF link with the row ID, as PDFEs. UpdateDoingBusiness, by
        /// contrast, sends all four fields.
        /// </summary>
        public static int NormalizarDoingBusinessEs(int id, string newLink)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("ID", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("PDFEs", newLink, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_DoingBusiness_PDFEs_Normalizar");

        }

        /// <summary>
        /// English counterpart of the method above: the same ID, with the link sent as PDFEn.
        /// </summary>
        public static int NormalizarDoingBusinessEn(int id, string newLink)
        {
            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("ID", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("PDFEn", newLink, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_DoingBusiness_PDFEn_Normalizar");

        }

        /// <summary>
        /// The brochure normalizers use ArchivoEs/ArchivoEn where the doing-business ones use
        /// PDFEs/PDFEn. Each procedure expects its own parameter name.
        /// </summary>
        public static int NormalizarBrochureEs(int id, string newLink)
        {

            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("ID", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("ArchivoEs", newLink, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_Brochure_ArchivoEs_Normalizar");
        }

        /// <summary>
        /// English counterpart: the same ID, with the link sent as ArchivoEn.
        /// </summary>
        public static int NormalizarBrochureEn(int id, string newLink)
        {

            ConnectionFunctions oCn = new ConnectionFunctions();

            oCn.AddParam("ID", id, System.Data.ParameterDirection.Input);
            oCn.AddParam("ArchivoEn", newLink, System.Data.ParameterDirection.Input);

            return oCn.Update(@"SP_Backend_Varios_Brochure_ArchivoEn_Normalizar");
        
        }
    }
}
