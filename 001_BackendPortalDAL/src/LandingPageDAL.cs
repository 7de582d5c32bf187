/*
 * Manages landing pages and their campaigns through stored procedures: listing, loading by id,
 * inserting, updating, toggling visibility, deleting, pinning in the app, and rewriting stored
 * picture and attachment links. Each method builds a new ConnectionFunctions, adds its values by
 * parameter name and runs one procedure by name. The caller's user id arrives as a separate
 * argument instead of being read from LandingPage; it is sent as UsuarioAlta on insert,
 * UsuarioEdicion on update and UserId on delete. Campaigns are listed as Basic items and inserted
 * by title alone.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

namespace BackendPortal.DAL
{
    /// <summary>
    /// Has only static methods and no fields, so no call relies on another having run.
    /// </summary>
    public class LandingPageDAL
    {

        /// <summary>
        /// Lists landing pages as LandingPageDTO rows rather than full LandingPage objects, and
        /// sends no parameters.
        /// </summary>
        public static IList<LandingPageDTO> GetLandingPages()
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            
            
            return Cnn.Select<LandingPageDTO>("SP_Backend_LandingPage_GetLandingPages", null);
        }

        /// <summary>
        /// Loads one page by id. FirstOrDefault gives the first row, or default (null for a class)
        /// when the id matches nothing, so callers must check for that case.
        /// </summary>
        public static LandingPage GetLandingPageById(int IdLanding)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("IdLanding", IdLanding, ParameterDirection.Input);

            return Cnn.Select<LandingPage>("SP_Backend_LandingPage_GetLandingPageByID", null).FirstOrDefault();
        }

        /// <summary>
        /// Creates a page from the LandingPage plus the acting user id, and returns the int read
        /// from ReturnValue after Insert; Insert's own result is ignored. Several property names
        /// differ from their parameter names: File_es and File_en are sent as
        /// NombreAdjuntoOriginal_es and _en, Campania as IdCampania and Destacado as featured.
        /// </summary>
        public static int InsertLandingPage(LandingPage landing, string UserId)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("AreasPracticas", landing.AreasPracticas, ParameterDirection.Input);
            Cnn.AddParam("Autores", landing.Autores, ParameterDirection.Input);
            Cnn.AddParam("Title_url", landing.Title_url, ParameterDirection.Input);
            Cnn.AddParam("Content_en", landing.Content_en, ParameterDirection.Input);
            Cnn.AddParam("Content_es", landing.Content_es, ParameterDirection.Input);
            Cnn.AddParam("Header_en", landing.Header_en, ParameterDirection.Input);
            Cnn.AddParam("Header_es", landing.Header_es, ParameterDirection.Input);
            Cnn.AddParam("Meta_Description_en", landing.Meta_description_en, ParameterDirection.Input);
            Cnn.AddParam("Meta_Description_es", landing.Meta_description_es, ParameterDirection.Input);
            Cnn.AddParam("Meta_Title_en", landing.Meta_Title_en, ParameterDirection.Input);
            Cnn.AddParam("Meta_Title_es", landing.Meta_Title_es, ParameterDirection.Input);
            Cnn.AddParam("Pub_Date", landing.Pub_date, ParameterDirection.Input);
            Cnn.AddParam("Slug", landing.Slug, ParameterDirection.Input);
            Cnn.AddParam("Title_en", landing.Title_en, ParameterDirection.Input);
            Cnn.AddParam("Title_es", landing.Title_es, ParameterDirection.Input);
            Cnn.AddParam("ImagenPosY", landing.ImagenPosY, ParameterDirection.Input);
            Cnn.AddParam("NombreAdjuntoOriginal_es", landing.File_es, ParameterDirection.Input);
            Cnn.AddParam("NombreAdjuntoOriginal_en", landing.File_en, ParameterDirection.Input);
            Cnn.AddParam("Picture_description", landing.Picture_description, ParameterDirection.Input);
            Cnn.AddParam("UsuarioAlta", UserId, ParameterDirection.Input);
            Cnn.AddParam("IdCampania", landing.Campania, ParameterDirection.Input);
            Cnn.AddParam("featured", landing.Destacado, ParameterDirection.Input);
            Cnn.AddParam("Priorizar", landing.Priorizar, ParameterDirection.Input);
            Cnn.AddParam("FormId_es", landing.FormID_es, ParameterDirection.Input);
            Cnn.AddParam("FormId_en", landing.FormID_en, ParameterDirection.Input);

            // The output parameter is registered after all inputs and before Insert runs the
            // procedure.
            Cnn.AddParam("RetParam", 0, ParameterDirection.Output);
            Cnn.Insert("SP_Backend_LandingPage_Insert", null);

            return (int)Cnn.ReturnValue;
        }


        /// <summary>
        /// Pins a landing in the app through a content procedure, tagged with the fixed content
        /// type "Dossier". The parameter is nullable but .Value is read without a check, so a null
        /// id throws InvalidOperationException before any database call.
        /// </summary>
        public static int FijarLandingEnAPP(Nullable<int> idLanding)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("Id", idLanding.Value, ParameterDirection.Input);
            Cnn.AddParam("TipoContenido", "Dossier", ParameterDirection.Input);

            return Cnn.Update("SP_Backend_Contenido_FijarContenidoAPP", null);
        }

        /// <summary>
        /// Replaces the stored picture name for one landing with NewLink and returns Update's int.
        /// </summary>
        public static int NormalizarPicture(int IdLanding, string NewLink)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("IdLanding", IdLanding, ParameterDirection.Input);
            Cnn.AddParam("PictureName", NewLink, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_LandingPage_UpdateLinkPicture", null);
        }

        /// <summary>
        /// Works like NormalizarPicture but for an attachment. idioma is sent too, since
        /// attachments come in _es and _en variants on insert.
        /// </summary>
        public static int NormalizarAdjunto(int IdLanding, string NewLink, string idioma)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("IdLanding", IdLanding, ParameterDirection.Input);
            Cnn.AddParam("AdjuntoName", NewLink, ParameterDirection.Input);
            Cnn.AddParam("Idioma", idioma, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_LandingPage_UpdateLinkAdjunto", null);
        }


        /// <summary>
        /// Overwrites the page given by IdLanding with the same content fields as
        /// InsertLandingPage. The user id is sent as UsuarioEdicion, no output parameter is used,
        /// and Update's int is returned.
        /// </summary>
        public static int UpdateLandingPage(LandingPage landing, string UserId)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("AreasPracticas", landing.AreasPracticas, ParameterDirection.Input);
            Cnn.AddParam("Autores", landing.Autores, ParameterDirection.Input);
            Cnn.AddParam("Title_url", landing.Title_url, ParameterDirection.Input);
            Cnn.AddParam("Content_en", landing.Content_en, ParameterDirection.Input);
            Cnn.AddParam("Content_es", landing.Content_es, ParameterDirection.Input);
            Cnn.AddParam("Header_en", landing.Header_en, ParameterDirection.Input);
            Cnn.AddParam("Header_es", landing.Header_es, ParameterDirection.Input);
            Cnn.AddParam("Meta_Description_en", landing.Meta_description_en, ParameterDirection.Input);
            Cnn.AddParam("Meta_Description_es", landing.Meta_description_es, ParameterDirection.Input);
            Cnn.AddParam("Meta_Title_en", landing.Meta_Title_en, ParameterDirection.Input);
            Cnn.AddParam("Meta_Title_es", landing.Meta_Title_es, ParameterDirection.Input);
            Cnn.AddParam("Pub_Date", landing.Pub_date, ParameterDirection.Input);
            Cnn.AddParam("Slug", landing.Slug, ParameterDirection.Input);
            Cnn.AddParam("Title_en", landing.Title_en, ParameterDirection.Input);
            Cnn.AddParam("Title_es", landing.Title_es, ParameterDirection.Input);
            Cnn.AddParam("ImagenPosY", landing.ImagenPosY, ParameterDirection.Input);
            Cnn.AddParam("NombreAdjuntoOriginal_es", landing.File_es, ParameterDirection.Input);
            Cnn.AddParam("NombreAdjuntoOriginal_en", landing.File_en, ParameterDirection.Input);
            Cnn.AddParam("Picture_description", landing.Picture_description, ParameterDirection.Input);
            Cnn.AddParam("UsuarioEdicion", UserId, ParameterDirection.Input);
            Cnn.AddParam("IdLanding", landing.IdLanding, ParameterDirection.Input);
            Cnn.AddParam("IdCampania", landing.Campania, ParameterDirection.Input);
            Cnn.AddParam("featured", landing.Destacado, ParameterDirection.Input);
            Cnn.AddParam("Priorizar", landing.Priorizar, ParameterDirection.Input);
            Cnn.AddParam("FormId_es", landing.FormID_es, ParameterDirection.Input);
            Cnn.AddParam("FormId_en", landing.FormID_en, ParameterDirection.Input);
            
            return Cnn.Update("SP_Backend_LandingPage_Update", null); ;
        }

        /// <summary>
        /// Sets visibility for one landing. Visible is an int passed through unchecked, so any
        /// value, not only 0 or 1, reaches the procedure.
        /// </summary>
        public static int Habilitar(int IdLanding, int Visible)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("IdLanding", IdLanding, ParameterDirection.Input);
            Cnn.AddParam("Visible", Visible, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_LandingPage_UpdateVisible", null);
        }

        /// <summary>
        /// Deletes a landing by id through Update, passing the acting user as UserId, and returns
        /// Update's int.
        /// </summary>
        public static int Eliminar(int IdLanding, string UserId)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("IdLanding", IdLanding, ParameterDirection.Input);
            Cnn.AddParam("UserId", UserId, ParameterDirection.Input);

            return Cnn.Update("SP_Backend_LandingPage_Delete", null); ;
        }
        /// <summary>
        /// Returns campaigns as Basic items for a combo; sends no parameters.
        /// </summary>
        public static IList<Basic> GetCampanias()
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();


            return Cnn.Select<Basic>("SP_Backend_LandingPage_GetCampaniasCombo", null);
        }

        /// <summary>
        /// Creates a campaign from its title alone and returns the int in ReturnValue after Insert,
        /// using the same output pattern as InsertLandingPage.
        /// </summary>
        public static int InsertCampania(string TxtCampania)
        {
            ConnectionFunctions Cnn = new ConnectionFunctions();
            Cnn.AddParam("TituloCampania", TxtCampania, ParameterDirection.Input);

            Cnn.AddParam("RetParam", 0, ParameterDirection.Output);
            Cnn.Insert("SP_Backend_LandingPage_InsertCampania", null);

            return (int)Cnn.ReturnValue;
        }
    }
}
