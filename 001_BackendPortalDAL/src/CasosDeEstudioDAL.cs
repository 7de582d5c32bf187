/*
 * Static data-access methods for case-study records, each backed by one stored procedure called by
 * name. Every method creates its own ConnectionFunctions, adds named parameters with AddParam,
 * then runs Select, Insert or Update. Parameters are added to that method's own connection object
 * before the procedure runs, and nothing is kept between calls. Reads map result rows onto
 * CasoDeEstudioDTO or CasoDeEstudio. Writes return the integer that Update gives back or, for an
 * insert, the connection's ReturnValue, and the bilingual content travels as paired _en and _es
 * parameters.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackendPortal.DAL
{
    /// <summary>
    /// Holds no fields and keeps no state, so its methods can be called in any order and from any
    /// caller without setup.
    /// </summary>
    public class CasosDeEstudioDAL
    {
        /// <summary>
        /// Takes no parameters and returns every row the listing procedure yields, mapped onto the
        /// DTO shape rather than the full CasoDeEstudio model.
        /// </summary>
        public static IList<CasoDeEstudioDTO> GetCasosEstudio()
        {
            var connection = new ConnectionFunctions();

            return connection.Select<CasoDeEstudioDTO>("SP_Backend_CasosDeEstudio_GetCasosDeEstudio");
        }

        /// <summary>
        /// Returns the full CasoDeEstudio for one id, or null when the procedure yields no row,
        /// because of FirstOrDefault.
        /// </summary>
        public static CasoDeEstudio GetCasoEstudioById(int IdCaso)
        {
            var connection = new ConnectionFunctions();


            // The parameter name passed to AddParam must match the stored procedure's parameter
            // name, so renaming the C# argument is harmless but renaming this string is not.
            connection.AddParam("IdCaso", IdCaso, System.Data.ParameterDirection.Input);

            var result = connection.Select<CasoDeEstudio>("SP_Backend_CasosDeEstudio_GetCasoById");



            // If the procedure returned more than one row, only the first is kept and the rest are
            // silently dropped.
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Sends the acting user's id along with the case id, so the procedure receives who
        /// performed the delete; the int result is whatever Update reports.
        /// </summary>
        public static int Eliminar(int IdCaso, String UserId)
        {
            var connection = new ConnectionFunctions();


            connection.AddParam("IdCaso", IdCaso, System.Data.ParameterDirection.Input);
            connection.AddParam("UserId", UserId, System.Data.ParameterDirection.Input);

            return connection.Update("SP_Backend_CasosDeEstudio_Delete");
        }

        /// <summary>
        /// Visible is passed through unchanged as an int, so the range of accepted values is
        /// decided by the stored procedure, not here.
        /// </summary>
        public static int Habilitar(int IdCaso, int Visible)
        {
            var connection = new ConnectionFunctions();


            connection.AddParam("IdCaso", IdCaso, System.Data.ParameterDirection.Input);
            connection.AddParam("Visible", Visible, System.Data.ParameterDirection.Input);

            return connection.Update("SP_Backend_CasosDeEstudio_UpdateVisible");
        }

        /// <summary>
        /// Adds every field of the model, plus the creating user, as input parameters, runs the
        /// insert procedure, and returns the connection's ReturnValue.
        /// </summary>
        public static int InsertCasoDeEstudio(CasoDeEstudio caso, String UserId)
        {
            var connection = new ConnectionFunctions();

            // Several parameter names differ from the model properties they read. Meta_Description
            // comes from Meta_description, Pub_Date from Pub_date, NombreAdjuntoOriginal from
            // File, and featured from Destacado. Keep both sides as they are when editing.
            connection.AddParam("AreasPracticas", caso.AreasPracticas, System.Data.ParameterDirection.Input);
            connection.AddParam("Autores", caso.Autores, System.Data.ParameterDirection.Input);
            connection.AddParam("Title_url", caso.Title_url, System.Data.ParameterDirection.Input);
            connection.AddParam("Title_en", caso.Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Title_es", caso.Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Content_en", caso.Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Content_es", caso.Content_es, System.Data.ParameterDirection.Input);

            connection.AddParam("Header_en", caso.Header_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Header_es", caso.Header_es, System.Data.ParameterDirection.Input);

            connection.AddParam("Introduction_es", caso.Introduction_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Introduction_en", caso.Introduction_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Title_en", caso.Challenge_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Title_es", caso.Challenge_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Content_en", caso.Challenge_Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Content_es", caso.Challenge_Content_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Title_en", caso.Solution_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Title_es", caso.Solution_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Content_en", caso.Solution_Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Content_es", caso.Solution_Content_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Title_es", caso.Result_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Title_en", caso.Result_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Content_es", caso.Result_Content_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Content_en", caso.Result_Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Description_en", caso.Meta_description_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Description_es", caso.Meta_description_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Title_en", caso.Meta_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Title_es", caso.Meta_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Pub_Date", caso.Pub_date, System.Data.ParameterDirection.Input);
            connection.AddParam("Slug", caso.Slug, System.Data.ParameterDirection.Input);
            connection.AddParam("ImagenPosY", caso.ImagenPosY, System.Data.ParameterDirection.Input);
            connection.AddParam("NombreAdjuntoOriginal_es", caso.File_es, System.Data.ParameterDirection.Input);
            connection.AddParam("NombreAdjuntoOriginal_en", caso.File_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Picture_description", caso.Picture_description, System.Data.ParameterDirection.Input);
            // The caller's UserId is recorded under UsuarioAlta on insert, whereas the update
            // method sends it as UsuarioEdicion.
            connection.AddParam("UsuarioAlta", UserId, System.Data.ParameterDirection.Input);
            connection.AddParam("featured", caso.Destacado, System.Data.ParameterDirection.Input);
            connection.AddParam("Priorizar", caso.Priorizar, System.Data.ParameterDirection.Input);
            connection.AddParam("FormID_es", caso.FormID_es, System.Data.ParameterDirection.Input);
            connection.AddParam("FormID_en", caso.FormID_en, System.Data.ParameterDirection.Input);



            // RetParam is registered as an output parameter seeded with 0, so the procedure has a
            // slot to write a value back into.
            connection.AddParam("RetParam", 0, System.Data.ParameterDirection.Output);

            // The value returned by Insert is discarded. The result is read from ReturnValue
            // afterwards, so that read must stay after this call.
            connection.Insert("SP_Backend_CasosDeEstudio_Insert");

            // The unboxing cast succeeds only if ReturnValue holds a boxed int. A value of another
            // numeric type would throw InvalidCastException, and null would throw
            // NullReferenceException.
            return (int)connection.ReturnValue;
        }

        /// <summary>
        /// Sends the same content fields as the insert, with two differences: it adds IdCaso to
        /// select the row and UsuarioEdicion for the editing user. It registers no output parameter
        /// and returns Update's integer directly.
        /// </summary>
        public static int UpdateCasoDeEstudio(CasoDeEstudio Caso, String UserId)
        {
            var connection = new ConnectionFunctions();

            connection.AddParam("AreasPracticas", Caso.AreasPracticas, System.Data.ParameterDirection.Input);
            connection.AddParam("Autores", Caso.Autores, System.Data.ParameterDirection.Input);
            connection.AddParam("Title_url", Caso.Title_url, System.Data.ParameterDirection.Input);

            connection.AddParam("Content_en", Caso.Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Content_es", Caso.Content_es, System.Data.ParameterDirection.Input);

            connection.AddParam("Header_en", Caso.Header_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Header_es", Caso.Header_es, System.Data.ParameterDirection.Input);

            connection.AddParam("Introduction_es", Caso.Introduction_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Introduction_en", Caso.Introduction_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Title_en", Caso.Challenge_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Title_es", Caso.Challenge_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Content_en", Caso.Challenge_Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Challenge_Content_es", Caso.Challenge_Content_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Title_en", Caso.Solution_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Title_es", Caso.Solution_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Content_en", Caso.Solution_Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Solution_Content_es", Caso.Solution_Content_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Title_es", Caso.Result_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Title_en", Caso.Result_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Content_es", Caso.Result_Content_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Result_Content_en", Caso.Result_Content_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Description_en", Caso.Meta_description_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Description_es", Caso.Meta_description_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Title_en", Caso.Meta_Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Meta_Title_es", Caso.Meta_Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("Pub_Date", Caso.Pub_date, System.Data.ParameterDirection.Input);
            connection.AddParam("Slug", Caso.Slug, System.Data.ParameterDirection.Input);
            // Title_en and Title_es are added here, later than in the insert. The parameters are
            // matched by name, so their position in the list does not matter.
            connection.AddParam("Title_en", Caso.Title_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Title_es", Caso.Title_es, System.Data.ParameterDirection.Input);
            connection.AddParam("ImagenPosY", Caso.ImagenPosY, System.Data.ParameterDirection.Input);
            connection.AddParam("NombreAdjuntoOriginal_es", Caso.File_es, System.Data.ParameterDirection.Input);
            connection.AddParam("NombreAdjuntoOriginal_en", Caso.File_en, System.Data.ParameterDirection.Input);
            connection.AddParam("Picture_description", Caso.Picture_description, System.Data.ParameterDirection.Input);
            connection.AddParam("UsuarioEdicion", UserId, System.Data.ParameterDirection.Input);
            // IdCaso comes from the model itself, so a Caso built without its id passes the int
            // default of 0 to the procedure.
            connection.AddParam("IdCaso", Caso.IdCaso, System.Data.ParameterDirection.Input);
            connection.AddParam("featured", Caso.Destacado, System.Data.ParameterDirection.Input);
            connection.AddParam("Priorizar", Caso.Priorizar, System.Data.ParameterDirection.Input);
            connection.AddParam("FormID_es", Caso.FormID_es, System.Data.ParameterDirection.Input);
            connection.AddParam("FormID_en", Caso.FormID_en, System.Data.ParameterDirection.Input);




            // The procedure name is used verbatim and differs in spelling from the other procedure
            // names in this class. Any change to it must match the database exactly.
            var result = connection.Update("SP_Backend_CasoDeEstudio_Update");

            return result;
        }

        /// <summary>
        /// Sends a case id, a new attachment name and a language value to a dedicated procedure, so
        /// one attachment reference can change without resending the whole record.
        /// </summary>
        public static int NormalizarAdjunto(int IdCaso, string NewLink, string idioma)
        {

            var connection = new ConnectionFunctions();

            connection.AddParam("IdCaso", IdCaso, System.Data.ParameterDirection.Input);
            connection.AddParam("AdjuntoName", NewLink, System.Data.ParameterDirection.Input);
            // The idioma string is passed unchecked. Which language's attachment it targets
            // depends entirely on how the stored procedure reads it.
            connection.AddParam("Idioma", idioma, System.Data.ParameterDirection.Input);

            return connection.Update("SP_Backend_CasosDeEstudio_UpdateLinkAdjunto");
        }

        /// <summary>
        /// Works like NormalizarAdjunto but takes no language argument and passes NewLink as
        /// PictureName. It returns the integer Update produces.
        /// </summary>
        public static int NormalizarPicture(int IdCaso, string NewLink)
        {

            var connection = new ConnectionFunctions();

            connection.AddParam("IdCaso", IdCaso, System.Data.ParameterDirection.Input);
            connection.AddParam("PictureName", NewLink, System.Data.ParameterDirection.Input);

            return connection.Update("SP_Backend_CasosDeEstudio_UpdateLinkPicture");
        }
    }
}
