/*
 * Serves the admin screens for event editions: partial views open the modals, and JSON actions
 * feed the grids and save or delete editions, videos, content links, agendas and extra content
 * through EventoBLL. Saving an edition runs in two stages. GuardarEdicionEvento writes the row
 * first. Then the private Procesar helpers upload each attached file into a folder named from the
 * DIR_EVENTO setting plus the edition id, and record the stored file name back through EventoBLL.
 * Mode strings set by the modal actions decide which save path runs, and most caught failures are
 * logged, answered with status 404 and a JSON body whose response flag is false.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class EventoController : BaseController
    {
        /// <summary>
        /// Name of the main view returned by Evento, and also the key that most actions below pass
        /// to Success and Danger.
        /// </summary>
        private const string frmEvento = "Evento";

        public ActionResult Evento()
        {
            return View(frmEvento);
        }
        /// <summary>
        /// Builds the event drop-down partial; identif becomes the combo's name, so the same
        /// partial can be rendered for different fields.
        /// </summary>
        public ActionResult LlenarComboEvento(string identif)
        {
            var vm = new BasicVM();
            try
            {
                vm.iLista = EventoBLL.GetEventos();
                vm.nombre = identif;
                vm.placeholder = "Seleccione un evento...";
            }
            catch (Exception ex)
            {
                // If GetEventos throws, nombre and placeholder are never assigned because they
                // follow it inside the try, so the partial below still renders, with all three
                // fields left at their defaults.
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(BaseController.frmCombo, msg: "Error al obtener las opciones");
            }
            return PartialView("DDLBasicCombo", vm);
        }
        /// <summary>
        /// Feeds the editions grid. No JsonRequestBehavior is passed, so MVC refuses GET requests
        /// here and only POST calls receive the data.
        /// </summary>
        public JsonResult LlenarJSONGrillaEventoEdicion()
        {
            // Starts as an empty list so that the catch path still serialises datos as an empty
            // array rather than failing on null.
            IList<EdicionEventoDTO> ediciones = new List<EdicionEventoDTO>();

            try
            {
                ediciones = EventoBLL.GetEdicionesEvento();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Ocurrió un error al obtener las ediciones.");
            }

            JsonResult res = Json(new { datos = ediciones.ToArray() });
            // Lifts the serializer's default length cap so that a long list of editions is not
            // rejected when it is written out.
            res.MaxJsonLength = int.MaxValue;
            return res;
        }
        public ActionResult ModalEdicionEvento(int? IdEdicionEvento)
        {
            var vm = new EdicionEventoVM();
            // A null id opens the modal for a new edition in mode ALTA; otherwise the row is
            // loaded and the mode is EDICION. GuardarEdicionEvento tests only for "ALTA", so any
            // other mode string follows its update path.
            if (!IdEdicionEvento.HasValue)
            {
                vm.Modo = "ALTA";
                vm.Titulo = "Nueva Edición Evento";
            }
            else
            {
                vm.Modo = "EDICION";
                vm.Titulo = "Edición Evento";
                vm.EdicionEvento = EventoBLL.GetEdicionEventoByID(IdEdicionEvento.Value);
            }
            return PartialView("_ModalEdicionEvento", vm);
        }
        public ActionResult ModalAdjuntoEvento(int IdEdicionEvento)
        {
            // Only the edition id is carried into the attachment modal; nothing about the
            // attachment itself is loaded here.
            var vm = new AdjuntoEventoDTO();
            vm.IdEdicionEvento = IdEdicionEvento;

            return PartialView("_ModalAdjuntoEvento", vm);
        }
        public ActionResult ModalContenidoEvento(int idEvento)
        {
            try
            {
                var eventoContenidoVM = new EventoContenidoVM();
                // idEvento is stored as EdicionEvento_id, so callers must pass an edition id for
                // the content link to attach to the right edition.
                eventoContenidoVM.EventoContenido.EdicionEvento_id = idEvento;

                return PartialView("_ModalContenidoEvento", eventoContenidoVM);
            }
            catch (Exception e)
            {
                // The message is queued and the exception is rethrown unchanged, so it still
                // reaches MVC's error handling without being logged here.
                Danger(frmEvento, msg: "Ocurrió un error al intentar abrir el modal");
                throw;
            }
        }
        public JsonResult ObtenerAdjuntoEvento(int IdEdicionEvento)
        {
            var vm = new AdjuntoEventoDTO();

            try
            {
                // On success the attachment is wrapped under the key data; on failure the reply
                // becomes { response = false } instead, so callers have to check which key is
                // present.
                vm = EventoBLL.GetAdjuntoEvento(IdEdicionEvento);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(BaseController.frmModal, msg: "Error al obtener el adjunto.");
                return Json(new { response = false });
            }

            // AllowGet lets a plain GET request read the attachment, which the grid action above
            // does not allow.
            JsonResult res = Json(new { data = vm }, JsonRequestBehavior.AllowGet);
            res.MaxJsonLength = int.MaxValue;
            return res;
        }
        public JsonResult GuardarEdicionEvento(EdicionEventoVM edicionVM)
        {
            // Saves a new or existing edition: it can create the parent event, normalises the
            // dates, derives the slug and writes the row, then processes up to five optional
            // files. It answers response true only when the row was written and every attempted
            // upload succeeded.
            var sesion = ObtenerSesion();
            // One flag per file step. Each flag is set to true when its file is absent, so only an
            // attempted upload that fails can keep the final check false.
            var pictUpdate = false;
            var imgFooterUpload = false;
            var calendarioUpload = false;
            var calendarioEnUpload = false;
            var agendaUpload = false;

            if (!ModelState.IsValid)
            {
                var errores = new List<string>();

                foreach (var item in ModelState)
                {
                    var state = item.Value;

                    if (state.Errors.Count > 0)
                    {
                        string campo = item.Key;
                        var mensajesError = state.Errors.Select(e => e.ErrorMessage);
                        string detalleError = string.Join(" ", mensajesError);
                        errores.Add(campo + ": " + detalleError);
                    }
                }
            }

            if (ModelState.IsValid)
            {

                // When the user typed a new event, the parent event is created first and its id is
                // assigned, so the edition row written below points at it. This runs before the
                // mode check and therefore applies to edits as well; a non-positive id aborts
                // before anything else is written.
                if (edicionVM.EdicionEvento.NuevoEvento)
                {
                    var id = EventoBLL.InsertEvento(edicionVM.EdicionEvento.TxtEvento);
                    if (id <= 0)
                    {
                        Danger(BaseController.frmModal, msg: "Ocurrió un error en el alta de una nueva edición de evento.");
                        return Json(new { response = false });
                    }
                    else
                    {
                        edicionVM.EdicionEvento.IdEvento = id;
                    }
                }

                // Dates arrive as strings and are re-emitted as yyyy-MM-dd after DateTime.Parse,
                // which reads them in the server's current culture. A null or unparsable Fecha
                // throws here, outside any try, so the exception leaves the action unhandled.
                edicionVM.EdicionEvento.Fecha = DateTime.Parse(edicionVM.EdicionEvento.Fecha).ToString("yyyy-MM-dd");

                // The end date is optional, so it is normalised only when present.
                if (edicionVM.EdicionEvento.FechaHasta != null)
                {
                    edicionVM.EdicionEvento.FechaHasta = DateTime.Parse(edicionVM.EdicionEvento.FechaHasta).ToString("yyyy-MM-dd");
                }

                if (edicionVM.Modo == "ALTA")
                {
                    try
                    {
                        // When no URL title was given, the Spanish title is copied in, so the slug
                        // is derived from Title_es instead.
                        if (string.IsNullOrEmpty(edicionVM.EdicionEvento.Title_url))
                        {
                            edicionVM.EdicionEvento.Title_url = edicionVM.EdicionEvento.Title_es;
                        }
                        edicionVM.EdicionEvento.Slug = Tools.GenerarSlug(edicionVM.EdicionEvento.Title_url);

                        // The insert returns the new id. Any value that is not positive skips
                        // every file step and drops to the final response false without queuing a
                        // message.
                        var idEdicionEvento = EventoBLL.InsertEdicionEvento(edicionVM.EdicionEvento, sesion.UserID);
                        if (idEdicionEvento > 0)
                        {
                            // DIR_EVENTO is joined to the id with no separator added, so the
                            // setting itself has to end in one. For example, a setting ending in a
                            // backslash and id 42 gives a folder named 42 inside it.
                            string directorioEventos = ConfigurationManager.AppSettings["DIR_EVENTO"] + idEdicionEvento;

                            // The new id is copied onto the DTO because every Procesar helper
                            // reads IdEdicionEvento.Value for its file name, its folder and its
                            // BLL update.
                            edicionVM.EdicionEvento.IdEdicionEvento = idEdicionEvento;

                            // The folder has to exist before the helpers write into it;
                            // CreateDirectory does nothing if it is already there.
                            Directory.CreateDirectory(directorioEventos);

                            // The optional files are processed one after another in this order. A
                            // failed step does not stop the later ones, and the inserted edition
                            // row stays in place either way.
                            if (edicionVM.EdicionEvento.PictureUpload != null)
                            {
                                pictUpdate = ProcesarImagenPrincipalUpload(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                pictUpdate = true;
                            }

                            if (edicionVM.EdicionEvento.ImgFooter != null)
                            {
                                imgFooterUpload = ProcesarImagenFooterUpload(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                imgFooterUpload = true;
                            }

                            if (edicionVM.EdicionEvento.FCalendario != null)
                            {
                                calendarioUpload = ProcesarArchivoCalendario(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                calendarioUpload = true;
                            }

                            if (edicionVM.EdicionEvento.FCalendario_en != null)
                            {
                                calendarioEnUpload = ProcesarArchivoCalendarioEn(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                calendarioEnUpload = true;
                            }

                            if (edicionVM.EdicionEvento.ArchivoAgendaPDF != null)
                            {
                                agendaUpload = ProcesarArchivoAgenda(edicionVM.EdicionEvento);
                            } 
                            else
                            {
                                agendaUpload = true;
                            }

                            // Pinning in the app happens whatever the upload results are, and only
                            // when FijarApp compares equal to true.
                            if (edicionVM.EdicionEvento.FijarApp == true)
                            {
                                EventoBLL.FijarEventoEnAPP(edicionVM.EdicionEvento.IdEdicionEvento);
                            }

                            // All five flags must hold. One failed upload makes the whole save
                            // report failure, even though the row and the other files are already
                            // stored.
                            if (pictUpdate && imgFooterUpload && calendarioUpload && calendarioEnUpload && agendaUpload)
                            {
                                Success(BaseController.frmModal, msg: "La Edición del Evento se realizó con exito.");
                                return Json(new { response = true });
                            }
                            else
                            {
                                Danger(BaseController.frmModal, msg: "Error en el alta de la Edición del Evento.");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the insert, the directory creation or the helpers
                        // lands here; work finished before it is not undone.
                        Tools.GrabarErrorLog(ex);
                        Response.StatusCode = 404;
                        Danger(BaseController.frmModal, msg: "Error en el procesamiento de guardado.");
                    }
                }
                else
                {
                    try
                    {
                        // On this path the id comes from the posted model and no CreateDirectory
                        // call is made, so uploads write into the folder created when the edition
                        // was first saved.
                        string directorioEventos = ConfigurationManager.AppSettings["DIR_EVENTO"] + edicionVM.EdicionEvento.IdEdicionEvento.ToString();

                        if (string.IsNullOrEmpty(edicionVM.EdicionEvento.Title_url))
                        {
                            edicionVM.EdicionEvento.Title_url = edicionVM.EdicionEvento.Title_es;
                        }
                        edicionVM.EdicionEvento.Slug = Tools.GenerarSlug(edicionVM.EdicionEvento.Title_url);

                        // The update's return value is handled like an id: only a positive value
                        // lets the file steps run.
                        var idEdicionEvento = EventoBLL.UpdateEdicionEvento(edicionVM.EdicionEvento, sesion.UserID);
                        if (idEdicionEvento > 0)
                        {
                            if (edicionVM.EdicionEvento.PictureUpload != null)
                            {
                                pictUpdate = ProcesarImagenPrincipalUpload(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                pictUpdate = true;
                            }

                            if (edicionVM.EdicionEvento.ImgFooter != null)
                            {
                                imgFooterUpload = ProcesarImagenFooterUpload(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                // With no new footer file, a null PictureFooter in the posted
                                // model clears the stored footer name through the BLL; a non-null
                                // value leaves the stored name unchanged.
                                if (edicionVM.EdicionEvento.PictureFooter == null)
                                {
                                    EventoBLL.NormalizarPictureFooter(edicionVM.EdicionEvento.IdEdicionEvento.Value, null);
                                }

                                imgFooterUpload = true;
                            }

                            if (edicionVM.EdicionEvento.FCalendario != null)
                            {
                                calendarioUpload = ProcesarArchivoCalendario(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                // Same rule for the calendar: no new file plus a null
                                // StrCalendario clears the stored calendar name.
                                if (edicionVM.EdicionEvento.StrCalendario == null)
                                {
                                    EventoBLL.UpdateNombreFileCalendario(null,
                                        edicionVM.EdicionEvento.IdEdicionEvento.Value);
                                }

                                calendarioUpload = true;
                            }

                            if (edicionVM.EdicionEvento.FCalendario_en != null)
                            {
                                calendarioEnUpload = ProcesarArchivoCalendarioEn(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                // Same rule for the second calendar, keyed on StrCalendarioEn.
                                if (edicionVM.EdicionEvento.StrCalendarioEn == null)
                                {
                                    EventoBLL.UpdateNombreFileCalendarioEN(null,
                                        edicionVM.EdicionEvento.IdEdicionEvento.Value);
                                }

                                calendarioEnUpload = true;
                            }

                            if (edicionVM.EdicionEvento.ArchivoAgendaPDF != null)
                            {
                                agendaUpload = ProcesarArchivoAgenda(edicionVM.EdicionEvento);
                            }
                            else
                            {
                                // The stored agenda name is cleared when ArchivoAgenda is null,
                                // empty or whitespace. This is a looser test than the null checks
                                // used for the other fields.
                                if (edicionVM.EdicionEvento.ArchivoAgendaPDF == null && string.IsNullOrWhiteSpace(edicionVM.EdicionEvento.ArchivoAgenda))
                                {
                                    EventoBLL.NormalizarNombreArchivoAgenda(null, edicionVM.EdicionEvento.IdEdicionEvento.Value);
                                }

                                agendaUpload = true;
                            }

                            // As on the insert path, pinning runs regardless of the upload flags.
                            if (edicionVM.EdicionEvento.FijarApp == true)
                            {
                                EventoBLL.FijarEventoEnAPP(edicionVM.EdicionEvento.IdEdicionEvento);
                            }

                            if (pictUpdate && imgFooterUpload && calendarioUpload && calendarioEnUpload && agendaUpload)
                            {
                                Success(BaseController.frmModal, msg: "Los cambios de la Edición del Evento se realizaron con éxito.");
                                return Json(new { response = true });
                            }
                            else
                            {
                                Danger(BaseController.frmModal, msg: "Error al realizar los cambios de la Edición del Evento.");
                            }
                        }
                        // Reached when the update returned no positive value, or when an upload
                        // step failed; in the second case this message is queued after the one
                        // above.
                        Danger(BaseController.frmModal, msg: "Ocurrió un error al realizar los cambios de la Edición del Evento");
                    }
                    catch (Exception ex)
                    {
                        Tools.GrabarErrorLog(ex);
                        Response.StatusCode = 404;
                        Danger(BaseController.frmModal, msg: "Error en el procesamiento de guardado.");
                    }
                }
            }
            else
            {
                // An invalid model state answers at once with response false and a generic form
                // message.
                Danger(BaseController.frmModal, msg: "Error en los datos del formulario.");
                return Json(new { response = false });
            }
            // Every path that did not already return true ends here with response false.
            return Json(new { response = false });
        }
        /// <summary>
        /// Deletes an edition through the BLL, where a positive row count means success. A zero
        /// count queues its error under frmHome, while an exception queues its message under
        /// frmEvento instead.
        /// </summary>
        [CheckSession]
        public JsonResult EliminarEdicionEvento(int EdicionEventoId)
        {
            try
            {
                var res = EventoBLL.EliminarEdicionEvento(EdicionEventoId);
                if (res > 0)
                {
                    Success(BaseController.frmHome, msg: "La edición fué eliminada correctamente.");
                    return Json(new { response = true });
                }

                Danger(BaseController.frmHome, msg: "Error al eliminar la edición del evento.");
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Error borrando el artículo.");
            }
            return Json(new { response = false });
        }
        /// <summary>
        /// Habilitado is the edition's current state, and it is inverted before saving, so each
        /// call toggles it.
        /// </summary>
        [CheckSession]
        public JsonResult HabilitarEdicionEvento(int IdEdicionEvento, bool Habilitado)
        {
            try
            {
                // For example, Habilitado true stores false and shows "DesHabilitado.", while
                // Habilitado false stores true and shows "Habilitado.".
                var rows = EventoBLL.HabilitarEdicionEvento(IdEdicionEvento, !Habilitado);
                if (rows > 0)
                {
                    Success(frmEvento, msg: string.Format("{0}.", Habilitado ? "DesHabilitado" : "Habilitado"));
                    return Json(new { response = true });
                }
                Danger(frmEvento, msg: "Error al des/habilitar el Evento.");
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Error en el procesamiento de des/habilitación.");
            }
            return Json(new { response = false });
        }
        /// <summary>
        /// Takes the first file of the request, whatever form field it came from, as the video and
        /// stores it through ProcesarVideoEvento, which returns the stored name or an empty string.
        /// </summary>
        [HttpPost, CheckSession]
        public JsonResult UploadVideoEvento(AdjuntoEventoDTO adjunto)
        {
            // The indexer throws when the request carries no files at all, so this action expects
            // at least one uploaded file.
            adjunto.LinkUpload = Request.Files[0];

            if (adjunto.LinkUpload != null)
            {
                var uploadResult = ProcesarVideoEvento(adjunto);
                // The empty string stands for a failed upload or a BLL update that touched no
                // rows.
                if (uploadResult != string.Empty)
                {
                    Success(frmEvento, msg: "El video se guardó exitosamente.");
                    return Json(new { response = true});
                }else
                {
                    Danger(frmEvento, msg: "Error en el guardado del video..");
                }
            }
            else
            {
                Danger(BaseController.frmModal, msg: "Error en el guardado del video..");
            }
            // The failure reply echoes the file's name, content type and length; for example, a
            // 2048-byte file gives size "2048 bytes".
            return Json(new
            {
                response = false,
                fileName = adjunto.LinkUpload.FileName,
                type = adjunto.LinkUpload.ContentType,
                size = string.Format("{0} bytes", adjunto.LinkUpload.ContentLength)
            });
        }
        /// <summary>
        /// Any result other than a positive row count, including a caught exception, falls through
        /// to the same error message and response false.
        /// </summary>
        [CheckSession]
        public JsonResult EliminarVideoEvento(int IdEdicionEvento)
        {
            try
            {
                var rows = EventoBLL.DeleteVideo(IdEdicionEvento);

                if (rows > 0)
                {
                    Success(BaseController.frmModal, msg: "Borrado exitoso.");
                    return Json(new { response = true });
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
            }
            Danger(BaseController.frmModal, msg: "Error al eliminar el video.");
            return Json(new { response = false });
        }
        /// <summary>
        /// Returns the list of origins as a bare JSON array over GET. On failure the body becomes
        /// an object with response false, so callers meet two shapes.
        /// </summary>
        public JsonResult ObtenerContenidoOrigen()
        {
            try
            {
                var contenidosOrigen = EventoBLL.ObtenerContenidosOrigen();

                return Json(contenidosOrigen, JsonRequestBehavior.AllowGet);

            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Ocurrió un error intentando obtener los origenes");
                return Json(new { response = false });
            }
        }
        /// <summary>
        /// Rejects an invalid model before touching the BLL, then saves the content link with the
        /// session user as author.
        /// </summary>
        [HttpPost]
        public ActionResult GuardarContenido(EventoContenidoVM eventoContenidoVM)
        {
            if (!ModelState.IsValid)
            {
                Danger(frmEvento, msg: "Debe rellenar todos los campos");
                return Json(new { response = false });
            }

            try
            {
                // No result is read from this call, so success is reported whenever it does not
                // throw.
                EventoBLL.GuardarContenido(eventoContenidoVM.EventoContenido, ObtenerSesion().UserID);

                Success(frmEvento, msg: "Se guardó correctamente");
                return Json(new { response = true});
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Ocurrió un error intentando guardar los datos");
                return Json(new { response = false });
            }
        }
        /// <summary>
        /// Lists the content links of one edition as a bare array; a failure swaps the body for {
        /// response = false } and sets status 404.
        /// </summary>
        [HttpGet]
        public JsonResult ObtenerContenidos(int idEventoEdicion)
        {
            try
            {
                var contenidos = EventoBLL.ObtenerContenidos(idEventoEdicion);

                return Json(contenidos, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Ocurrió un error intentando obtener los contenidos");
                return Json(new { response = false });
            }
        }
        [HttpPost]
        public JsonResult BorrarContenido(int idContenido)
        {
            try
            {
                // The session user is passed along with the id. The BLL result is sent back as the
                // JSON body unchanged, and the success message is queued whenever the call does
                // not throw.
                var result = EventoBLL.BorrarContenido(idContenido, ObtenerSesion().UserID);

                Success(frmEvento, msg: "Se borró con exito el link");
                return Json(result, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmEvento, msg: "Ocurrió un error intentando borrar el contenido");
                return Json(new { response = false });
            }
        }
        /// <summary>
        /// Always opens in mode ALTA for the given edition. The two-entry Idiomas list is handed to
        /// the partial through ViewBag.
        /// </summary>
        public ActionResult ModalAgenda(int idEdicionEvento)
        {
            var vm = new EventoAgendaVM();
            vm.EventoAgenda.IdEdicionEvento = idEdicionEvento;
            vm.Modo = "ALTA";
            ViewBag.Idiomas = new List<string>() { "Español", "Ingles" };
            return PartialView("_ModalAgenda", vm);
        }
        /// <summary>
        /// No try here, so a BLL exception propagates to MVC's error handling instead of producing
        /// a JSON failure body.
        /// </summary>
        public JsonResult ObtenerAgendas(int idEvento)
        {
            var agendas = EventoBLL.ObtenerAgendas(idEvento);

            return Json(new { listado = agendas, response = false }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Normalises the date, then inserts when Modo is ALTA or updates otherwise. An insert
        /// stamps UsuarioAlta and reports success as a bool; an update stamps UsuarioEdicion and
        /// needs a positive row count.
        /// </summary>
        [HttpPost]
        public JsonResult GuardarAgenda(EventoAgendaVM agenda)
        {
            try
            {
                // A date that will not parse throws here and is caught below, so it ends in the
                // same error reply as a failed save.
                agenda.EventoAgenda.Fecha = DateTime.Parse(agenda.EventoAgenda.Fecha).ToString("yyyy-MM-dd");

                if (agenda.Modo == "ALTA")
                {
                    agenda.EventoAgenda.UsuarioAlta = ObtenerSesion().UserID;

                    if (EventoBLL.InsertarAgenda(agenda.EventoAgenda)){
                        Success(frmEvento, msg: "Se agregó con exito");
                        return Json(new { response = true });
                    }
                }
                else
                {
                    agenda.EventoAgenda.UsuarioEdicion = ObtenerSesion().UserID;
                    if (EventoBLL.UpdateAgenda(agenda.EventoAgenda) > 0)
                    {
                        Success(frmEvento, msg: "Se modificó con exito");
                        return Json(new { response = true});
                    }
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
            }

            // Any failed or thrown save ends here, with the mode appended to the message; for
            // example, mode ALTA gives "Error de ALTA".
            Danger(frmEvento, msg: "Error de " + agenda.Modo);
            return Json(new { response = false });
        }
        [HttpPost]
        public ActionResult BorrarAgenda(int idAgenda)
        {
            try
            {
                // The session user is passed with the agenda id, and only a positive count is
                // treated as a successful delete.
                var borrado = EventoBLL.BorrarAgenda(idAgenda, ObtenerSesion().UserID);

                if (borrado > 0)
                {
                    Success(frmEvento, msg: "Se borró con exito");
                    return Json(new { response = true});
                }

            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
            }

            Danger(frmEvento, msg: "Ocurrió un error al intentar borrar");
            return Json(new { response = false });
        }
        /// <summary>
        /// Returns one agenda wrapped in a view model already marked EDICION, so posting it back to
        /// GuardarAgenda takes the update path rather than inserting a copy.
        /// </summary>
        public JsonResult ObtenerAgenda(int idAgenda)
        {
            var vm = new EventoAgendaVM();

            vm.EventoAgenda = EventoBLL.ObtenerAgenda(idAgenda);
            vm.Modo = "EDICION";

            return Json(vm, JsonRequestBehavior.AllowGet);
        }

        #region CONTENIDO_EXTRA

        /// <summary>
        /// Carga la vista del modal para modificar el agregado de contenido extra.
        /// </summary>
        /// <param name="idEvento">Id del evento.</param>
        /// <returns>Formulario del modal para modificar el agregado de contenido extra.</returns>
        public ActionResult ModalContenidoExtra(int idEvento)
        {
            var vm = new EventoContenidoExtraVM();
            vm.EventoContenidoExtra.EdicionEvento_id = idEvento;
            // Mode is set to "Alta" in this casing. GuardarContenidoExtra never branches on it and
            // only uses it inside its error text.
            vm.Modo = "Alta";

            return PartialView("_ModalContenidoExtra", vm);
        }

        /// <summary>
        /// Guarda el contenido extra.
        /// </summary>
        /// <param name="contenido">Objeto con los datos de contenido extra.</param>
        /// <returns>Un valor booleano indicando si se guardó el contenido extra.</returns>
        [HttpPost]
        public ActionResult GuardarContenidoExtra(EventoContenidoExtraVM contenido)
        {
            try
            {
                // The && binds tighter than the ||, so the model is rejected when it is invalid,
                // or when both the video URL and the image name are blank. A valid model with an
                // empty URL but an image name set passes.
                if (!ModelState.IsValid ||
                    string.IsNullOrWhiteSpace(contenido.EventoContenidoExtra.UrlVideo) &&
                    string.IsNullOrWhiteSpace(contenido.EventoContenidoExtra.NombreArchivoImagen))
                {
                    Danger(frmEvento, msg: "Modelo incorrecto");
                    return Json(new { response = false });
                }

                // The author is stamped from the session before the insert, because the DTO itself
                // is what gets stored.
                contenido.EventoContenidoExtra.UsuarioAlta = ObtenerSesion().UserID;
                // The insert returns a nullable id. Without a value, nothing is uploaded and the
                // action falls through to the error reply below.
                contenido.EventoContenidoExtra.Id = EventoBLL.InsertarContenidoExtra(contenido.EventoContenidoExtra);

                if (contenido.EventoContenidoExtra.Id.HasValue)
                {
                    // The image goes into the edition's folder, keyed by EdicionEvento_id, while
                    // the file name built from the pattern uses the content's own id.
                    Directory.CreateDirectory(ConfigurationManager.AppSettings["DIR_EVENTO"] + contenido.EventoContenidoExtra.EdicionEvento_id.ToString());

                    bool uploadResult;
                    if (contenido.EventoContenidoExtra.PictureUpload != null)
                    {
                        uploadResult = ProcesarImagenContenidoExtraUpload(contenido.EventoContenidoExtra);
                    }
                    else
                    {
                        uploadResult = true;
                    }

                    if (uploadResult)
                    {
                        Success(frmEvento, msg: "El contenido extra se guardo con exito.");
                        return Json(new { response = true });
                    }
                    else
                    {
                        Danger(frmEvento, msg: "Error en el alta del contenido extra.");
                    }
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
            }

            // Reached on any failure. The mode string is spliced into the message, giving for
            // example "Error al Alta el contenido extra.".
            Danger(BaseController.frmModal, msg: "Error al " + contenido.Modo + " el contenido extra.");
            return Json(new { response = false });
        }

        /// <summary>
        /// Obtiene el contenido extra.
        /// </summary>
        /// <param name="idEvento">Id del evento.</param>
        /// <returns>Una lista con objetos con los datos del contenido extra.</returns>
        public JsonResult ObtenerContenidoExtra(int idEvento)
        {
            // No try here, so a BLL exception propagates instead of turning into a JSON failure
            // body.
            var contenido = EventoBLL.ObtenerContenidoExtra(idEvento);

            return Json(contenido, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Elimina el contenido extra.
        /// </summary>
        /// <param name="idContenidoExtra">Id del contenido extra.</param>
        /// <returns>Un valor booleano indicando si se eliminó el contenido extra.</returns>
        [HttpPost]
        public JsonResult EliminarContenidoExtra(int idContenidoExtra)
        {
            try
            {
                var usuarioBorrado = ObtenerSesion().UserID;
                // The session user is recorded as the one deleting; only a positive result counts
                // as success.
                var resultado = EventoBLL.BorrarContenidoExtra(idContenidoExtra, usuarioBorrado);

                if (resultado > 0)
                {
                    Success(frmEvento, msg: "Se elimino correctamente el contenido extra.");
                    return Json(new { response = true });
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
            }
            Danger(BaseController.frmModal, msg: "Error al eliminar el contenido extra.");
            return Json(new { response = false });
        }

        #endregion

        #region PRIVADOS

        #region PROCESAR_ARCHIVO

        /// <summary>
        /// Uploads the main image, records a .jpg name for it, then writes one resized copy per
        /// width from the uploaded file. The recorded name ends in .jpg even when the upload had
        /// another extension, so a returned name ending in .png is stored with .jpg instead.
        /// </summary>
        private bool ProcesarImagenPrincipalUpload(EdicionEvento edicion)
        {
            // Three widths produce three resized files. Quality and height are handed to
            // RedimensionData unchanged for every width.
            var listWidth = new List<int>() { 300, 640, 1000 };
            var quality = 75;
            int height = 0;
            var pattern = "ImagenPrincipalEdicionEvento_[id].[formato]";

            if (edicion.PictureUpload != null)
            {
                string newLink = SubirArchivo(edicion.PictureUpload, edicion.IdEdicionEvento.Value, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento);
                string newLinkDestino = Path.ChangeExtension(newLink, ".jpg"); // Siempre crea archivo tipo jpg
                // An empty name from SubirArchivo or a non-positive update count aborts before any
                // resizing. The row is updated before the resized files exist, so a later resize
                // failure leaves it holding the .jpg name.
                if (newLink == string.Empty || EventoBLL.NormalizarPicturePrincipal(edicion.IdEdicionEvento.Value, newLinkDestino) <= 0)
                {
                    Danger(BaseController.frmModal, msg: "Error en el alta de la imágen.");
                    Tools.GrabarInfoLog("Error en el alta de la imágen principal. newlink: " + newLink 
                        + " - IdEdicionEvento: " + edicion.IdEdicionEvento?.ToString() + " - newLinkDestino: " + newLinkDestino);
                    return false;
                }

                foreach (int newWidth in listWidth)
                {
                    // The width is inserted before the last dot of the target name; if
                    // newLinkDestino were ImagenPrincipalEdicionEvento_42.jpg, width 300 would
                    // give ImagenPrincipalEdicionEvento_42_300.jpg. Source and target both sit in
                    // the edition folder, joined with a backslash.
                    var resized = ProcesarArchivoRedimension(new RedimensionData(ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento + @"\" + newLink,
                        ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento + @"\" + newLinkDestino.Insert(newLinkDestino.LastIndexOf('.'), "_" + newWidth.ToString()),
                        quality, newWidth, height));

                    // The first failed width stops the loop, so the later widths are never
                    // produced.
                    if (!resized)
                    {
                        Danger(BaseController.frmModal, msg: "Error en el alta de la redimensión.");
                        Tools.GrabarInfoLog("Error en el alta de la redimensión imagen principal. newlink: " + newLink
                        + " - IdEdicionEvento: " + edicion.IdEdicionEvento?.ToString() + " - newLinkDestino: " + newLinkDestino);
                        return false;
                    }
                }
            }
            // Also returns true when no file was given, which matches how the callers treat an
            // absent file.
            return true;
        }
        
        /// <summary>
        /// Follows the same upload, record and resize sequence as the main image. The folder comes
        /// from EdicionEvento_id, while the name and the BLL update use Id.Value, which the caller
        /// has already checked has a value.
        /// </summary>
        private bool ProcesarImagenContenidoExtraUpload(EventoContenidoExtraDTO contenido)
        {
            var listWidth = new List<int>() { 300, 640, 1000 };
            var quality = 75;
            int height = 0;
            var pattern = "ContenidoExtra_[id].[formato]";

            if (contenido.PictureUpload != null)
            {
                string newLink = SubirArchivo(contenido.PictureUpload, contenido.Id.Value, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + contenido.EdicionEvento_id.ToString());
                string newLinkDestino = Path.ChangeExtension(newLink, ".jpg"); // Siempre crea archivo tipo jpg
                // As with the main image, the .jpg name is recorded before any resized copy is
                // written.
                if (newLink == string.Empty || EventoBLL.NormalizarContenidoExtra(contenido.Id.Value, newLinkDestino) <= 0)
                {
                    Danger(BaseController.frmModal, msg: "Error en el alta de la imágen.");
                    Tools.GrabarInfoLog("Error en el alta de la imágen contenido extra. newlink: " + newLink
                        + " - IdEdicionEvento: " + contenido.Id.ToString() + " - newLinkDestino: " + newLinkDestino);
                    return false;
                }

                foreach (int newWidth in listWidth)
                {
                    var resized = ProcesarArchivoRedimension(new RedimensionData(ConfigurationManager.AppSettings["DIR_EVENTO"] + contenido.EdicionEvento_id.ToString() + @"\" + newLink,
                        ConfigurationManager.AppSettings["DIR_EVENTO"] + contenido.EdicionEvento_id.ToString() + @"\" + newLinkDestino.Insert(newLinkDestino.LastIndexOf('.'), "_" + newWidth.ToString()),
                        quality, newWidth, height));

                    if (!resized)
                    {
                        Danger(BaseController.frmModal, msg: "Error en el alta de la redimensión.");
                        Tools.GrabarInfoLog("Error en el alta de la redimensión contenido extra. newlink: " + newLink
                        + " - IdEdicionEvento: " + contenido.EdicionEvento_id.ToString() + " - newLinkDestino: " + newLinkDestino);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the same sequence for the footer image, recording the .jpg name through
        /// NormalizarPictureFooter before the three resized copies are made.
        /// </summary>
        private bool ProcesarImagenFooterUpload(EdicionEvento edicion)
        {
            var listWidth = new List<int>() { 300, 640, 1000 };
            var quality = 75;
            int height = 0;
            var pattern = "ImagenFooterEdicionEvento_[id].[formato]";

            if (edicion.ImgFooter != null)
            {
                string newLink = SubirArchivo(edicion.ImgFooter, edicion.IdEdicionEvento.Value, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento);
                string newLinkDestino = Path.ChangeExtension(newLink, ".jpg"); // Siempre crea archivo tipo jpg
                if (newLink == string.Empty || EventoBLL.NormalizarPictureFooter(edicion.IdEdicionEvento.Value, newLinkDestino) <= 0)
                {
                    Danger(BaseController.frmModal, msg: "Error en el alta de la imágen.");
                    Tools.GrabarInfoLog("Error en el alta de la imágen footer. newlink: " + newLink
                        + " - IdEdicionEvento: " + edicion.IdEdicionEvento?.ToString() + " - newLinkDestino: " + newLinkDestino);
                    return false;
                }

                foreach (int newWidth in listWidth)
                {
                    var resized = ProcesarArchivoRedimension(new RedimensionData(ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento + @"\" + newLink,
                        ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento + @"\" + newLinkDestino.Insert(newLinkDestino.LastIndexOf('.'), "_" + newWidth.ToString()),
                        quality, newWidth, height));

                    if (!resized)
                    {
                        Danger(BaseController.frmModal, msg: "Error en el alta de la redimensión.");
                        Tools.GrabarInfoLog("Error en el alta de la redimensión footer. newlink: " + newLink
                        + " - IdEdicionEvento: " + edicion.IdEdicionEvento?.ToString() + " - newLinkDestino: " + newLinkDestino);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Uploads the calendar file and records its name as returned, extension included, with no
        /// resizing.
        /// </summary>
        private bool ProcesarArchivoCalendario(EdicionEvento edicion)
        {
            var pattern = "CalendarioEvento_[id].[formato]";

            string newLink = SubirArchivo(edicion.FCalendario, edicion.IdEdicionEvento.Value, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento);

            // Only a negative update result counts as failure here, so a zero count is accepted,
            // unlike the image helpers, which require a positive count.
            if(newLink == string.Empty || EventoBLL.UpdateNombreFileCalendario(newLink, edicion.IdEdicionEvento.Value) < 0)
            {
                Danger(BaseController.frmModal, msg: "Ocurrió un error al intentar subir el archivo calendario.");
                return false;
            }

            return true;
        }
        private bool ProcesarArchivoAgenda(EdicionEvento edicion)
        {
            // The pattern fixes the .pdf extension rather than taking it from the upload, and
            // failure is tested with the same negative-only rule as the calendar.
            var pattern = "Agenda_[id].pdf";

            string newLink = SubirArchivo(edicion.ArchivoAgendaPDF, edicion.IdEdicionEvento.Value, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento);

            if (newLink == string.Empty || EventoBLL.NormalizarNombreArchivoAgenda(newLink, edicion.IdEdicionEvento.Value) < 0)
            {
                Danger(BaseController.frmModal, msg: "Ocurrió un error al intentar subir el archivo agenda.");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Mirrors ProcesarArchivoCalendario for the FCalendario_en file, recording its name
        /// through UpdateNombreFileCalendarioEN.
        /// </summary>
        private bool ProcesarArchivoCalendarioEn(EdicionEvento edicion)
        {
            var pattern = "CalendarioEventoEN_[id].[formato]";

            string newLink = SubirArchivo(edicion.FCalendario_en, edicion.IdEdicionEvento.Value, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + edicion.IdEdicionEvento);

            if (newLink == string.Empty || EventoBLL.UpdateNombreFileCalendarioEN(newLink, edicion.IdEdicionEvento.Value) < 0)
            {
                Danger(BaseController.frmModal, msg: "Ocurrió un error al intentar subir el archivo calendario.");
                return false;
            }

            return true;
        }
        private string ProcesarVideoEvento(AdjuntoEventoDTO adj)
        {
            // The uploaded file's own name, stripped of any path, serves as the pattern, so the
            // stored name follows what the client sent.
            var pattern = Path.GetFileName(adj.LinkUpload.FileName);
            string newLink = "";
            if (adj.LinkUpload != null)
            {
               newLink = SubirArchivo(adj.LinkUpload, adj.IdEdicionEvento, pattern, ConfigurationManager.AppSettings["DIR_EVENTO"] + adj.IdEdicionEvento);

                // An empty name or an update touching no rows yields the empty string, which
                // UploadVideoEvento reads as failure; otherwise the stored name is returned.
                if (newLink == string.Empty || EventoBLL.UpdateNombreFileVideoEvento(adj.IdEdicionEvento, newLink) <= 0)
                {
                    Danger(BaseController.frmModal, msg: "Error en el alta del archivo.");
                    return string.Empty;
                }
            }
            return newLink;

        }
        #endregion
        #endregion
    }
}
