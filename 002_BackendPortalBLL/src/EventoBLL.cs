/*
 * Forwards event work to EventoDAL. This covers events (listing and creation by title), their
 * editions, the files on an edition (pictures, calendar files, agenda file, video), and contents,
 * agendas and extra contents. Each method is a one-line static call that returns the DAL value
 * unchanged, except GuardarContenido, which returns nothing. The class holds no state, so records
 * are tied together only through the ids callers pass, such as idEdicionEvento.
 */
using System;
using System.Collections.Generic;
using BackendPortal.DAL;
using BackendPortal.Models.DTO;
using BackendPortal.Models;

namespace BackendPortal.BLL
{
    public class EventoBLL
    {
        /// <summary>
        /// Lists editions as EdicionEventoDTO, while GetEdicionEventoByID returns the EdicionEvento
        /// model that insert and update take.
        /// </summary>
        public static IList<EdicionEventoDTO> GetEdicionesEvento()
        {
            return EventoDAL.GetEdicionesEvento();
        }

        public static IList<Basic> GetEventos()
        {
            return EventoDAL.GetEventos();
        }

        /// <summary>
        /// An event is created from its title alone, and the int result comes straight from the
        /// DAL.
        /// </summary>
        public static int InsertEvento(string titulo)
        {
            return EventoDAL.InsertEvento(titulo);
        }

        /// <summary>
        /// Insert and update of an edition both pass UserID with the model. No separate edition id
        /// is passed, so the model and UserID are all the DAL receives.
        /// </summary>
        public static int InsertEdicionEvento(EdicionEvento Edicion, string UserID)
        {
            return EventoDAL.InsertEdicionEvento(Edicion, UserID);
        }

        public static int UpdateEdicionEvento(EdicionEvento Edicion, string UserID)
        {
            return EventoDAL.UpdateEdicionEvento(Edicion, UserID);
        }

        public static EdicionEvento GetEdicionEventoByID(int EdicionEventoID)
        {
            return EventoDAL.GetEdicionEventoByID(EdicionEventoID);
        }

        public static int EliminarEdicionEvento(int EdicionEventoID)
        {
            return EventoDAL.EliminarEdicionEvento(EdicionEventoID);
        }

        /// <summary>
        /// The principal and footer pictures go through two separate DAL methods that share the
        /// same argument order, edition id first.
        /// </summary>
        public static int NormalizarPicturePrincipal(int IdEdicionEvento, string NamePicture)
        {
            return EventoDAL.NormalizarPicturePrincipal(IdEdicionEvento, NamePicture);
        }

        public static int NormalizarPictureFooter(int IdEdicionEvento, string NamePicture)
        {
            return EventoDAL.NormalizarPictureFooter(IdEdicionEvento, NamePicture);
        }

        public static IList<Basic> GetSpeakers()
        {
            return EventoDAL.GetSpeakers();
        }

        /// <summary>
        /// The calendar-file methods take the file name before the edition id, the reverse of the
        /// picture methods, and a separate EN method exists alongside this one.
        /// </summary>
        public static int UpdateNombreFileCalendario(string NombreFileCalendario, int IdEdicionEvento)
        {
            return EventoDAL.UpdateNombreFileCalendario(NombreFileCalendario, IdEdicionEvento);
        }

        public static int UpdateNombreFileCalendarioEN(string NombreFileCalendario, int IdEdicionEvento)
        {
            return EventoDAL.UpdateNombreFileCalendarioEN(NombreFileCalendario, IdEdicionEvento);
        }

        public static int NormalizarNombreArchivoAgenda(string nombreArchivoAgenda, int idEdicionEvento)
        {
            return EventoDAL.NormalizarNombreArchivoAgenda(nombreArchivoAgenda, idEdicionEvento);
        }

        /// <summary>
        /// This method takes a bool, unlike the int visibility flags used for articles and case
        /// studies.
        /// </summary>
        public static int HabilitarEdicionEvento(int IdEdicionEvento, bool Habilitado)
        {
            return EventoDAL.HabilitarEdicionEvento(IdEdicionEvento, Habilitado);
        }

        public static AdjuntoEventoDTO GetAdjuntoEvento(int IdEdicionEvento)
        {
            return EventoDAL.GetAdjuntoEvento(IdEdicionEvento);
        }
        
        /// <summary>
        /// The video name is set here and removed through DeleteVideo, and both are keyed only by
        /// the edition id.
        /// </summary>
        public static int UpdateNombreFileVideoEvento(int IdEdicionEvento, string NombreVideo)
        {
            return EventoDAL.UpdateNombreFileVideoEvento(IdEdicionEvento,NombreVideo);
        }

        public static int DeleteVideo(int IdEdicionEvento)
        {
            return EventoDAL.DeleteVideo(IdEdicionEvento);
        }

        /// <summary>
        /// The edition id is nullable and goes to the DAL as is, null included.
        /// </summary>
        public static int FijarEventoEnAPP(int? IdEdicionEvento)
        {
            return EventoDAL.FijarEventoEnAPP(IdEdicionEvento);
        }

        public static System.Collections.Generic.List<EventoContenidoDTO> ObtenerContenidos(int idEdicionEvento)
        {
            return EventoDAL.ObtenerContenidos(idEdicionEvento);
        }

        public static System.Collections.Generic.List<EventoContenidoOrigen> ObtenerContenidosOrigen()
        {
            return EventoDAL.ObtenerContenidosOrigen();
        }

        /// <summary>
        /// Unlike the other writes, this one returns nothing, so the caller gets no result value
        /// back.
        /// </summary>
        public static void GuardarContenido(EventoContenido eventoContenido, String user)
        {
            EventoDAL.GuardarContenido(eventoContenido, user);
        }

        /// <summary>
        /// Deleting contents, agendas and extra contents each takes the user name alongside the id.
        /// </summary>
        public static int BorrarContenido(int idContenido, String user)
        {
            return EventoDAL.BorrarContenido(idContenido, user);
        }

        /// <summary>
        /// Agenda insert returns a bool, while UpdateAgenda returns an int, each exactly as the DAL
        /// gives it.
        /// </summary>
        public static bool InsertarAgenda(EventoAgenda agenda)
        {
            return EventoDAL.InsertarAgenda(agenda);
        }

        public static System.Collections.Generic.List<EventoAgenda> ObtenerAgendas(int idEdicionEvento)
        {
            return EventoDAL.ObtenerAgendas(idEdicionEvento);
        }

        public static int BorrarAgenda(int idAgenda, string usuarioEdicion)
        {
            return EventoDAL.BorrarAgenda(idAgenda, usuarioEdicion);
        }

        public static EventoAgenda ObtenerAgenda(int idAgenda)
        {
            return EventoDAL.ObtenerAgenda(idAgenda);
        }

        public static int UpdateAgenda(EventoAgenda agenda)
        {
            return EventoDAL.UpdateAgenda(agenda);
        }

        /// <summary>
        /// Extra content is inserted as EventoContenidoExtraDTO but read back as
        /// EventoContenidoExtra models.
        /// </summary>
        public static int InsertarContenidoExtra(EventoContenidoExtraDTO contenido)
        {
            return EventoDAL.InsertarContenidoExtra(contenido);
        }

        public static System.Collections.Generic.List<EventoContenidoExtra> ObtenerContenidoExtra(int idEventoEdicion)
        {
            return EventoDAL.ObtenerContenidoExtra(idEventoEdicion);
        }

        public static int NormalizarContenidoExtra(int idContenidoExtra, string NamePicture)
        {
            return EventoDAL.NormalizarContenidoExtra(idContenidoExtra, NamePicture);
        }

        public static int BorrarContenidoExtra(int idContenidoExtra, string usuarioEdicion)
        {
            return EventoDAL.BorrarContenidoExtra(idContenidoExtra, usuarioEdicion);
        }
    }
}
