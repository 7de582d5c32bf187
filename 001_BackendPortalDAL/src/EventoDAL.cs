/*
 * Wraps each read and write for events, their editions and the editions' attached records
 * (contents, extra contents, agenda items, stored file names) in one command call. Every method
 * builds its own ConnectionFunctions, adds named parameters to that instance and then runs one
 * Select, Insert or Update, so no parameter set is shared between methods. Inserts that return a
 * new id register an output parameter RetParam and read f.ReturnValue after Insert has run.
 * Lookups by id keep the first row and give the default (null for a class) when none comes back.
 * Parameter names are what each command receives and often differ from the model's property names.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace BackendPortal.DAL
{
    public class EventoDAL
    {
        /// <summary>
        /// Sends no parameters; the command alone decides which editions come back.
        /// </summary>
        public static IList<EdicionEventoDTO> GetEdicionesEvento()
        {
            ConnectionFunctions f = new ConnectionFunctions();
            return f.Select<EdicionEventoDTO>("SP_Backend_Evento_GetEventoEdicion", null);
        }

        /// <summary>
        /// Fetches events as Basic items without parameters, through the command named for the
        /// events combo.
        /// </summary>
        public static IList<Basic> GetEventos()
        {
            ConnectionFunctions f = new ConnectionFunctions();
            return f.Select<Basic>("SP_Backend_Evento_GetEventosCombo", null);
        }

        /// <summary>
        /// Creates an event from a title only and returns f.ReturnValue, read after Insert has run.
        /// </summary>
        public static int InsertEvento(string titulo)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("Titulo", titulo);            
            // The 0 only sets the output parameter's starting value; the id is taken from
            // f.ReturnValue after Insert.
            f.AddParam("RetParam", 0, ParameterDirection.Output);
            f.Insert("SP_Backend_Evento_AltaEvento", null);
            return (int)f.ReturnValue;
        }

        /// <summary>
        /// Creates an edition linked to the event in Edicion.IdEvento, with its bilingual texts,
        /// dates, links and form ids; UserID comes from the caller, not the model, and the new id
        /// returns the same way as in InsertEvento.
        /// </summary>
        public static int InsertEdicionEvento(EdicionEvento Edicion, string UserID)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("AreasPracticas", Edicion.AreasPracticas);
            f.AddParam("Autores", Edicion.Autores);
            f.AddParam("Title_url", Edicion.Title_url);
            f.AddParam("Content_en", Edicion.Content_en);
            f.AddParam("Content_es", Edicion.Content_es);
            f.AddParam("Header_en", Edicion.Header_en);
            f.AddParam("Header_es", Edicion.Header_es);
            f.AddParam("Meta_Description_en", Edicion.Meta_description_en);
            f.AddParam("Meta_Description_es", Edicion.Meta_description_es);
            f.AddParam("Meta_Title_en", Edicion.Meta_Title_en);
            f.AddParam("Meta_Title_es", Edicion.Meta_Title_es);
            f.AddParam("Picture_description", Edicion.Picture_description);
            f.AddParam("PictureFooter_description", Edicion.PictureFooter_description);
            f.AddParam("Fecha", Edicion.Fecha);
            f.AddParam("FechaHasta", Edicion.FechaHasta);
            f.AddParam("Hora", Edicion.Hora);            
            f.AddParam("Slug", Edicion.Slug);
            f.AddParam("Title_en", Edicion.Title_en);
            f.AddParam("Title_es", Edicion.Title_es);
            // Several names differ from their properties: ImagenPosY goes out as
            // ImagenPrincipalPosY, LinkEvento as Link, TituloEdicion as Edicion and CitaExtra_es
            // as Cita_Extra_es; the command sees only the first argument.
            f.AddParam("ImagenPrincipalPosY", Edicion.ImagenPosY);
            f.AddParam("UserID", UserID);
            f.AddParam("IdEvento", Edicion.IdEvento);
            f.AddParam("Lugar", Edicion.Lugar);
            f.AddParam("ConConfirmacion", Edicion.ConConfirmacion);
            f.AddParam("Link", Edicion.LinkEvento);
            f.AddParam("Speakers", Edicion.Speakers);
            f.AddParam("Formato", Edicion.Formato);
            f.AddParam("Formato_en", Edicion.Formato_en);
            f.AddParam("LinkGoogle", Edicion.LinkGoogle);
            f.AddParam("LinkGoogleEn", Edicion.LinkGoogleEn);
            f.AddParam("Edicion", Edicion.TituloEdicion);
            f.AddParam("Cita_es", Edicion.Cita_es);
            f.AddParam("Cita_en", Edicion.Cita_en);
            f.AddParam("Cita_Extra_es", Edicion.CitaExtra_es);
            f.AddParam("Cita_Extra_en", Edicion.CitaExtra_en);
            f.AddParam("UrlTeaser", Edicion.UrlTeaser);
            f.AddParam("FormID_es", Edicion.FormID_es);
            f.AddParam("FormEventoID", Edicion.FormEventoID);
            f.AddParam("RetParam", 0, ParameterDirection.Output);
            f.Insert("SP_Backend_Evento_InsertEdicionEvento", null);
            return (int)f.ReturnValue;
        }

        /// <summary>
        /// Sends the edition id with the fixed TipoContenido "Evento" to a Contenido-level command
        /// rather than an Evento one.
        /// </summary>
        public static int FijarEventoEnAPP(int? idEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            // Value throws InvalidOperationException when idEdicionEvento is null, before any
            // command runs.
            f.AddParam("Id", idEdicionEvento.Value);
            f.AddParam("TipoContenido", "Evento");
            return f.Update("SP_Backend_Contenido_FijarContenidoAPP", null);
        }

        /// <summary>
        /// Rewrites the edition picked by Edicion.IdEdicionEvento with the same fields
        /// InsertEdicionEvento sends, in the same order; a field added to only one of the two
        /// methods reaches the database only on that path.
        /// </summary>
        public static int UpdateEdicionEvento(EdicionEvento Edicion, string UserID)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            // The key goes out as EdicionEventoID, while most other edition commands here name it
            // IdEdicionEvento.
            f.AddParam("EdicionEventoID", Edicion.IdEdicionEvento);
            f.AddParam("AreasPracticas", Edicion.AreasPracticas);
            f.AddParam("Autores", Edicion.Autores);
            f.AddParam("Title_url", Edicion.Title_url);
            f.AddParam("Content_en", Edicion.Content_en);
            f.AddParam("Content_es", Edicion.Content_es);
            f.AddParam("Header_en", Edicion.Header_en);
            f.AddParam("Header_es", Edicion.Header_es);
            f.AddParam("Meta_Description_en", Edicion.Meta_description_en);
            f.AddParam("Meta_Description_es", Edicion.Meta_description_es);
            f.AddParam("Meta_Title_en", Edicion.Meta_Title_en);
            f.AddParam("Meta_Title_es", Edicion.Meta_Title_es);
            f.AddParam("Picture_description", Edicion.Picture_description);
            f.AddParam("PictureFooter_description", Edicion.PictureFooter_description);
            f.AddParam("Fecha", Edicion.Fecha);
            f.AddParam("FechaHasta", Edicion.FechaHasta);
            f.AddParam("Hora", Edicion.Hora);            
            f.AddParam("Slug", Edicion.Slug);
            f.AddParam("Title_en", Edicion.Title_en);
            f.AddParam("Title_es", Edicion.Title_es);
            f.AddParam("ImagenPrincipalPosY", Edicion.ImagenPosY);
            f.AddParam("UserID", UserID);
            f.AddParam("IdEvento", Edicion.IdEvento);
            f.AddParam("Lugar", Edicion.Lugar);
            f.AddParam("ConConfirmacion", Edicion.ConConfirmacion);
            f.AddParam("Link", Edicion.LinkEvento);
            f.AddParam("Speakers", Edicion.Speakers);
            f.AddParam("Formato", Edicion.Formato);
            f.AddParam("Formato_en", Edicion.Formato_en);
            f.AddParam("LinkGoogle", Edicion.LinkGoogle);
            f.AddParam("LinkGoogleEn", Edicion.LinkGoogleEn);
            f.AddParam("Edicion", Edicion.TituloEdicion);
            f.AddParam("Cita_es", Edicion.Cita_es);
            f.AddParam("Cita_en", Edicion.Cita_en);
            f.AddParam("Cita_Extra_es", Edicion.CitaExtra_es);
            f.AddParam("Cita_Extra_en", Edicion.CitaExtra_en);
            f.AddParam("UrlTeaser", Edicion.UrlTeaser);
            f.AddParam("FormID_es", Edicion.FormID_es);
            f.AddParam("FormEventoID", Edicion.FormEventoID);
            // No RetParam here; the result is whatever f.Update returns.
            return f.Update("SP_Backend_Evento_UpdateEdicionEventoByID", null);
        }

        /// <summary>
        /// Keeps only the first row; with none, the result is the default of EdicionEvento (null
        /// for a class).
        /// </summary>
        public static EdicionEvento GetEdicionEventoByID(int EdicionEventoID)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("EdicionEventoID", EdicionEventoID);
            return f.Select<EdicionEvento>("SP_Backend_Evento_GetEdicionEventoByID", null).FirstOrDefault();
        }

        /// <summary>
        /// Runs through f.Update with just the edition key; no user is sent, unlike BorrarContenido
        /// and BorrarAgenda.
        /// </summary>
        public static int EliminarEdicionEvento(int EdicionEventoID)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", EdicionEventoID);
            return f.Update("SP_Backend_Evento_DeleteEdicionEventoByID", null);
        }

        /// <summary>
        /// Stores the main picture's file name; NormalizarPictureFooter below differs only in its
        /// parameter and command.
        /// </summary>
        public static int NormalizarPicturePrincipal(int IdEdicionEvento, string NamePicture)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            f.AddParam("PicturePrincipal", NamePicture);
            return f.Update("SP_Backend_Evento_UpdateImgPrincipalName", null);
        }

        public static int NormalizarPictureFooter(int IdEdicionEvento, string NamePicture)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            f.AddParam("PictureFooter", NamePicture);
            return f.Update("SP_Backend_Evento_UpdateImgFooterName", null);
        }

        /// <summary>
        /// Speakers come from a Profesional command although the method sits with events; they
        /// return as Basic items.
        /// </summary>
        public static IList<Basic> GetSpeakers()
        {
            ConnectionFunctions f = new ConnectionFunctions();
            return f.Select<Basic>("SP_Backend_Profesional_GetSpeakersCombo", null);
        }

        /// <summary>
        /// UpdateNombreFileCalendarioEN sends identical parameters to the _EN command, so the two
        /// differ only in which command stores the name.
        /// </summary>
        public static int UpdateNombreFileCalendario(string NombreFileCalendario, int IdEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            f.AddParam("NombreFileCalendario", NombreFileCalendario);
            return f.Update("SP_Backend_Evento_UpdateEdicionCalendarName", null);
        }

        public static int UpdateNombreFileCalendarioEN(string NombreFileCalendario, int IdEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            f.AddParam("NombreFileCalendario", NombreFileCalendario);
            return f.Update("SP_Backend_Evento_UpdateEdicionCalendarName_EN", null);
        }

        /// <summary>
        /// Like the calendar methods, takes the name before the id, the reverse of
        /// NormalizarPicturePrincipal; a string and an int cannot be swapped, so a wrong order
        /// fails to compile.
        /// </summary>
        public static int NormalizarNombreArchivoAgenda(string nombreArchivoAgenda, int idEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("NombreArchivoAgenda", nombreArchivoAgenda);
            f.AddParam("IdEdicionEvento", idEdicionEvento);
            return f.Update("SP_Backend_Evento_UpdateEdicionArchivoAgenda", null);
        }

        /// <summary>
        /// The flag is sent as given, so one call enables (true) or disables (false) an edition.
        /// </summary>
        public static int HabilitarEdicionEvento(int IdEdicionEvento, bool Habilitado)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            f.AddParam("Habilitado", Habilitado);
            return f.Update("SP_Backend_Evento_Habilitar", null);
        }

        /// <summary>
        /// First row only; the default (null for a class) when the command returns nothing for that
        /// edition.
        /// </summary>
        public static AdjuntoEventoDTO GetAdjuntoEvento(int IdEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            return f.Select<AdjuntoEventoDTO>("SP_Backend_Evento_GetAdjuntoEvento", null).FirstOrDefault();
        }

        /// <summary>
        /// Stores a video file name for an edition; DeleteVideo sends only the id to a separate
        /// command.
        /// </summary>
        public static int UpdateNombreFileVideoEvento(int IdEdicionEvento, string NombreVideo)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            f.AddParam("NombreVideo", NombreVideo);
            return f.Update("SP_Backend_Evento_UpdateNombreVideo", null);
        }

        public static int DeleteVideo(int IdEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", IdEdicionEvento);
            return f.Update("SP_Backend_Evento_DeleteVideo", null);
        }

        /// <summary>
        /// No parameters; ToList copies the Select result into a new List to match the return type.
        /// </summary>
        public static List<EventoContenidoOrigen> ObtenerContenidosOrigen()
        {
            ConnectionFunctions f = new ConnectionFunctions();
            return f.Select<EventoContenidoOrigen>("SP_Backend_Evento_GetContenidoOrigen", null).ToList();
        }

        /// <summary>
        /// Insert's result is discarded, so callers get neither an id nor a flag; the acting user
        /// goes out as UsuarioAlta.
        /// </summary>
        public static void GuardarContenido(EventoContenido eventoContenido, string user)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            // The edition key is named EdicionEvento_id for this command.
            f.AddParam("EdicionEvento_id", eventoContenido.EdicionEvento_id);
            f.AddParam("Url", eventoContenido.Url);
            f.AddParam("Parte", eventoContenido.Parte);
            f.AddParam("IdOrigenContenido", eventoContenido.IdOrigenContenido);
            f.AddParam("UsuarioAlta", user);
            f.Insert("SP_Backend_Evento_InsertarEdicionEventoContenido", null);
        }

        /// <summary>
        /// The edition id goes out under the generic name Id, which BorrarContenido uses for a
        /// content id instead.
        /// </summary>
        public static List<EventoContenidoDTO> ObtenerContenidos(int idEventoEdicion)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("Id", idEventoEdicion);
            return f.Select<EventoContenidoDTO>("SP_Backend_Evento_GetEventoContenidos", null).ToList();
        }

        /// <summary>
        /// Id here is the content row, not the edition; the acting user is sent as Usuario.
        /// </summary>
        public static int BorrarContenido(int idContenido, string user)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("Id", idContenido);
            f.AddParam("Usuario", user);
            return f.Update("SP_Backend_Evento_DeleteEventoContenido", null);
        }

        /// <summary>
        /// Returns f.Insert's own result as the flag, while the id-returning inserts ignore it and
        /// read ReturnValue; UsuarioAlta comes from the agenda object, not a separate argument.
        /// </summary>
        public static bool InsertarAgenda(EventoAgenda agenda)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("EdicionEvento_id", agenda.IdEdicionEvento);
            f.AddParam("Fecha", agenda.Fecha);
            f.AddParam("Hora", agenda.Hora);
            f.AddParam("Titulo_es", agenda.TituloEs);
            f.AddParam("Titulo_en", agenda.TituloEn);
            f.AddParam("Contenido_es", agenda.ContenidoEs);
            f.AddParam("Contenido_en", agenda.ContenidoEn);
            f.AddParam("Idioma", agenda.Idioma);
            f.AddParam("UsuarioAlta", agenda.UsuarioAlta);            

            return f.Insert("SP_Backend_Evento_AltaAgenda", null);
        }

        /// <summary>
        /// Agenda items for one edition, copied into a new List.
        /// </summary>
        public static List<EventoAgenda> ObtenerAgendas(int idEdicionEvento)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdEdicionEvento", idEdicionEvento);
            return f.Select<EventoAgenda>("SP_Backend_Evento_ObtenerAgendas", null).ToList();
        }

        /// <summary>
        /// The editing user goes with the agenda id as UsuarioEdicion.
        /// </summary>
        public static int BorrarAgenda(int idAgenda, string usuarioEdicion)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdAgenda", idAgenda);
            f.AddParam("UsuarioEdicion", usuarioEdicion);
            return f.Update("SP_Backend_Evento_DeleteAgenda", null);
        }

        /// <summary>
        /// First row, or the default (null for a class) when no agenda has that id.
        /// </summary>
        public static EventoAgenda ObtenerAgenda(int idAgenda)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdAgenda", idAgenda);
            return f.Select<EventoAgenda>("SP_Backend_Evento_ObtenerAgendaByID", null).FirstOrDefault();
        }

        /// <summary>
        /// Keyed by agenda.Id and sends UsuarioEdicion rather than UsuarioAlta; the edition id is
        /// not sent, so this call cannot move an agenda item to another edition.
        /// </summary>
        public static int UpdateAgenda(EventoAgenda agenda)
        {

            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("Id", agenda.Id);
            f.AddParam("Fecha", agenda.Fecha);
            f.AddParam("Hora", agenda.Hora);
            f.AddParam("Titulo_es", agenda.TituloEs);
            f.AddParam("Titulo_en", agenda.TituloEn);
            f.AddParam("Contenido_es", agenda.ContenidoEs);
            f.AddParam("Contenido_en", agenda.ContenidoEn);
            f.AddParam("Idioma", agenda.Idioma);
            f.AddParam("UsuarioEdicion", agenda.UsuarioEdicion);
            return f.Update("SP_Backend_Evento_UpdateEdicionAgenda", null);
        }

        /// <summary>
        /// Inserts an extra content of an edition; the DTO's PictureUpload is not sent.
        /// </summary>
        public static int InsertarContenidoExtra(EventoContenidoExtraDTO contenido)
        {

            ConnectionFunctions f = new ConnectionFunctions();

            // Every field is sent whatever TipoContenido holds, so unused ones go out with
            // whatever values the DTO carries.
            f.AddParam("EdicionEvento_id", contenido.EdicionEvento_id);
            f.AddParam("TipoContenido", contenido.TipoContenido);
            f.AddParam("UrlVideo", contenido.UrlVideo);
            f.AddParam("ArchivoImagen", contenido.ArchivoImagen);
            f.AddParam("NombreArchivoImagen", contenido.NombreArchivoImagen);
            f.AddParam("UsuarioAlta", contenido.UsuarioAlta);
            f.AddParam("RetParam", 0, ParameterDirection.Output);

            // As in InsertEvento, the new id is read from f.ReturnValue after Insert has run.
            f.Insert("SP_Backend_Evento_InsertContenidoExtra", null);
            return (int)f.ReturnValue;
        }

        /// <summary>
        /// Keyed by the edition as EdicionEvento_id; the rows are copied into a new List.
        /// </summary>
        public static List<EventoContenidoExtra> ObtenerContenidoExtra(int idEventoEdicion)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("EdicionEvento_id", idEventoEdicion);
            return f.Select<EventoContenidoExtra>("SP_Backend_Evento_GetContenidoExtra", null).ToList();
        }

        /// <summary>
        /// Stores the renamed image file name of one extra content, selected by its own id.
        /// </summary>
        public static int NormalizarContenidoExtra(int idContenidoExtra, string NamePicture)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdContenidoExtra", idContenidoExtra);
            f.AddParam("ArchivoImagen", NamePicture);
            return f.Update("SP_Backend_Evento_NormalizarContenidoExtra", null);
        }

        /// <summary>
        /// Sends the editing user with the extra content id, as BorrarAgenda does for agenda items.
        /// </summary>
        public static int BorrarContenidoExtra(int idContenidoExtra, string usuarioEdicion)
        {
            ConnectionFunctions f = new ConnectionFunctions();
            f.AddParam("IdContenidoExtra", idContenidoExtra);
            f.AddParam("UsuarioEdicion", usuarioEdicion);
            return f.Update("SP_Backend_Evento_DeleteContenidoExtra", null);
        }
    }
}
