/*
 * Serves the back-office screens that list, create, edit, show or hide and delete podcasts and
 * their episodes. Grid and save calls get JSON replies, and modal forms get partial views. Every
 * save follows one path: validate the posted view model, stamp the session user, and insert or
 * update through PodcastBLL. It then hands the DTO, with its final Id, to an upload helper that
 * stores the picture, records its .jpg name and writes resized copies. Replies carry Json {
 * Resultado }, while user-facing text is queued through Success and Danger under a form key; most
 * catches log with Tools.GrabarErrorLog and set status 404.
 */
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using BackendPortal.BLL;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class PodcastController : BaseController
    {
        /// <summary>
        /// Form key under which list-page messages are queued, and also the name of the view that
        /// Podcast renders.
        /// </summary>
        const string frmPodcast = "Podcast";
        [NoDirectAccess]
        public ActionResult Podcast()
        {
            return View(frmPodcast);
        }

        [HttpGet, NoDirectAccess]
        public JsonResult CargarTabla()
        {
            // The full list is fetched and sent in one reply, with no paging or filtering in this
            // action.
            var podcast = PodcastBLL.Obtener().ToList();
            // Rows sit under a data property. GET must be allowed explicitly because JsonResult
            // refuses it by default, and MaxJsonLength is raised to int.MaxValue so a long list is
            // not rejected by the serializer's default length limit.
            return new JsonResult { Data = new { data = podcast.ToArray() }, JsonRequestBehavior = JsonRequestBehavior.AllowGet, MaxJsonLength = int.MaxValue };
        }

        [NoDirectAccess]
        public ActionResult ModalPodcast(int? idPodcast)
        {
            var podcastVM = new PodcastVM();
            try
            {
                // A missing id means a new podcast: the modal opens in ALTA mode with an empty
                // model and no database call.
                if (idPodcast == null)
                {
                    podcastVM.Titulo = "Nuevo Podcast";
                    podcastVM.Modo = "ALTA";
                    return PartialView("ModalPodcast", podcastVM);
                }
                podcastVM.Titulo = "Editar Podcast";
                podcastVM.Modo = "EDICION";
                // Any id opens EDICION mode with the stored podcast, and GuardarPodcast later
                // reads that mode back through Modo.
                podcastVM.Podcast = PodcastBLL.Obtener(idPodcast.Value);

            }
            catch (Exception ex)
            {
                // On failure the partial view is still returned, with whatever was set before the
                // exception, but under status 404.
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPodcast, "Error al cargar el formulario.");
            }
            return PartialView("ModalPodcast", podcastVM);

        }
        [HttpPost, NoDirectAccess]
        public ActionResult GuardarPodcast(PodcastVM podcastVM)
        {
            // Binding or validation errors stop the save before any session or database work.
            if (!ModelState.IsValid)
            {
                Danger(frmModal, "Error en los datos del formulario.");
                return Json(new { Resultado = false });
            }
            try
            {
                var sesion = ObtenerSesion();
                // Without a session there is no user to stamp, so the save is refused without
                // queuing a message.
                if (sesion == null) return Json(new { Resultado = false });

                var podcast = podcastVM.Podcast;
                // The slug is rebuilt from Titulo_es on every save, so editing the Spanish title
                // also changes the slug.
                podcast.Slug = Tools.GenerarSlug(podcast.Titulo_es);
                // Stays null in edit mode; only an insert fills it with the new key.
                int? ultimoID = null;
                // Only the exact value EDICION updates; any other Modo, including null, is treated
                // as an insert.
                if (podcastVM.Modo == "EDICION")

                {
                    podcast.UsuarioEdicion = sesion.UserID;
                    var verificarEditar = PodcastBLL.Editar(podcast);
                    if (!verificarEditar)
                    {
                        Danger(frmModal, "Error en la modificación del podcast.");
                        return Json(new { Resultado = false });
                    }
                }
                else
                {
                    podcast.UsuarioAlta = sesion.UserID;
                    ultimoID = PodcastBLL.Guardar(podcast);
                    // A failed insert ends the request here, before the image step.
                    if (ultimoID <= 0)
                    {
                        Danger(frmModal, "Error en el alta del podcast.");
                        return Json(new { Resultado = false });
                    }
                }
                // Gives the DTO its final key before the picture step, whose file name is built
                // from Id. After an insert returning 42 the Id becomes 42, while in edit mode
                // ultimoID is null and the posted Id stays.
                podcast.Id = ultimoID ?? podcast.Id;
                // The record is already stored at this point, so a failed picture step returns
                // false while the insert or edit remains in the database.
                if (ProcesarArchivoPodcastUpload(podcast))
                {
                    Success(frmModal, podcastVM.Modo + " de podcast exitosa.");
                    return Json(new { Resultado = true });
                }
                else
                {
                    // The helper queues its own Danger message on each false return, so this adds
                    // a second, more general one.
                    Danger(frmModal, "Error en el " + podcastVM.Modo + " del podcast.");
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, $"Error en el procesamiento de {podcastVM.Modo}");
            }
            return Json(new { Resultado = false });
        }

        [HttpPost, NoDirectAccess, CheckSession]
        public ActionResult Habilitar(int id, bool visible)
        {
            try
            {
                // visible is passed straight through, and the message picks Activado or
                // Desactivado from it.
                if (PodcastBLL.Habilitar(id, visible))
                {
                    Success(frmPodcast, (visible ? "Activado" : "Desactivado") + " con exito");
                    return Json(new { Resultado = true });
                }
                else
                {
                    Danger(frmPodcast, "Error al habilitar/desabilitar el podcast.");
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPodcast, "Error al habilitar/desabilitar el podcast");
            }
            return Json(new { Resultado = false });
        }

        [HttpPost, NoDirectAccess, CheckSession]
        public ActionResult Eliminar(int id)
        {
            try
            {
                // A false result and an exception both end in Resultado false, but only the
                // exception is logged and gets status 404.
                if (PodcastBLL.Eliminar(id))
                {
                    Success(frmPodcast, "Eliminación del podcast exitosa.");
                    return Json(new { Resultado = true });
                }
                else
                {
                    Danger(frmPodcast, "Error al eliminar el podcast.");
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al eliminar el podcast.t");
            }
            return Json(new { Resultado = false });
        }

        #region EPISODIOS
        [HttpGet, NoDirectAccess]
        public ActionResult ModalEpisodio(string id, string accion)
        {
            var episodioVM = new EpisodioPodcastVM();
            try
            {
                // The meaning of id depends on accion: with Editar it is an episode id, and with
                // any other value it is the parent podcast id for a new episode.
                if (accion == "Editar")
                {
                    // Convert.ToInt32 turns a null id into 0 and throws FormatException on
                    // non-numeric text, which lands in the catch below.
                    episodioVM.Episodio = PodcastBLL.ObtenerEpisodio(Convert.ToInt32(id));
                    episodioVM.Modo = "Editar";
                    return PartialView("ModalEpisodio", episodioVM);
                }
                else
                {
                    episodioVM.Modo = "Alta";
                    episodioVM.Episodio.PodcastId = Convert.ToInt32(id);
                    return PartialView("ModalEpisodio", episodioVM);
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPodcast, "Error al cargar el formulario.");
            }
            return PartialView("ModalEpisodio", episodioVM);
        }

        [HttpPost, NoDirectAccess]
        public ActionResult GuardarEpisodio(EpisodioPodcastVM episodioVM)
        {
            if (!ModelState.IsValid)
            {
                Danger(frmPodcast, "Error en los datos del formulario.");
                return Json(new { Resultado = false });

            }
            // An episode needs at least one listening link. Whitespace-only values count as empty,
            // so two blank links reject the save.
            if (string.IsNullOrWhiteSpace(episodioVM.Episodio.SpotifyLink) && string.IsNullOrWhiteSpace(episodioVM.Episodio.ITunesLink))
            {
                Danger(frmPodcast, "Debes ingresar al menos un link");
                return Json(new { Resultado = false });

            }

            try
            {
                var sesion = ObtenerSesion();
                var episodioPodcastDTO = episodioVM.Episodio;
                // Only Modo Alta inserts; every other value, including Editar, goes to update.
                if (episodioVM.Modo == "Alta")
                {
                    episodioPodcastDTO.UsuarioAlta = sesion.UserID;
                    // The new key is written back into the DTO so that the picture file name below
                    // uses it.
                    episodioPodcastDTO.Id = PodcastBLL.InsertEpisodio(episodioPodcastDTO);
                }
                else
                {
                    episodioPodcastDTO.UsuarioEdicion = sesion.UserID;
                    // The update's return value is not checked, so the flow goes on to the picture
                    // step either way.
                    PodcastBLL.UpdateEpisodio(episodioPodcastDTO);
                }
                if (ProcesarArchivoEpisodioUpload(episodioPodcastDTO))
                {
                    Success(frmModal, episodioVM.Modo + " de episodio exitosa.");
                    return Json(new { Resultado = true });
                }
                Danger(frmPodcast, $"Error en el procesamiento de {episodioVM.Modo}");


            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPodcast, $"Error en el procesamiento de {episodioVM.Modo}");
            }
            return Json(new { Resultado = false });
        }


        [HttpGet, NoDirectAccess]
        public JsonResult ObtenerEpisodios(int idPodcast)
        {
            var episodios = PodcastBLL.ObtenerEpisodios(idPodcast);
            // Uses the same data wrapper as CargarTabla, but keeps the serializer's default length
            // limit.
            return new JsonResult { Data = new { data = episodios.ToArray() }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [HttpPost, NoDirectAccess, CheckSession]
        public ActionResult EliminarEpisodio(int idEpisodio)
        {
            try
            {
                var resultado = PodcastBLL.EliminarEpisodio(idEpisodio);
                // Any result of zero or less is reported as a failure.
                if (resultado > 0)
                {
                    Success(frmPodcast, "Se eliminó correctamente");
                    return Json(new { Resultado = true });
                }
                else
                {
                    Danger(frmPodcast, "No se pudo eliminar el episodio");
                }

            }
            catch (Exception)
            {
                // This catch neither logs nor changes the status code, so the caller only sees
                // Resultado false.
                Danger(frmPodcast, "Ocurrio un error critico");
            }
            return Json(new { Resultado = false });
        }
        #endregion

        #region Carga de archivos

        bool ProcesarArchivoPodcastUpload(PodcastDTO podcast)
        {
            // Widths of the resized copies, written in this order. The first failure stops the
            // loop and leaves the earlier copies on disk.
            List<int> Redimensiones = new List<int> { 300, 640, 1000 };
            int calid = 75; //calidad: predeterminada 
            int height = 0;
            string NameFormat = "Podcast_[id].jpg";

            // With no picture posted there is nothing to store, so the step counts as successful
            // and the save still reports success.
            if (podcast.PictureUpload != null)
            {
                //obtengo el nombre a grabar en BD
                string imgori = SubirArchivo(podcast.PictureUpload, podcast.Id, NameFormat, ConfigurationManager.AppSettings["DIR_REPOSITORIO"]+"Podcasts");
                // The name recorded in the database gets a .jpg extension, whatever extension
                // SubirArchivo returned.
                var imgNew = Path.ChangeExtension(imgori, ".jpg");

                // An empty name means the upload failed. Because || short-circuits,
                // NormalizarPicture runs only when a name came back, and a result of zero or less
                // from it is also a failure.
                if (imgori == string.Empty || PodcastBLL.NormalizarPicture(podcast.Id, imgNew) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }
 
                foreach (int width in Redimensiones)
                {
                    // The source is the stored original, and the target is the .jpg name with the
                    // width inserted before the extension. For example, Podcast_42.jpg at width
                    // 640 becomes Podcast_42_640.jpg, both under the Podcasts folder of
                    // DIR_REPOSITORIO.
                    if (!ProcesarArchivoRedimension(new RedimensionData(ConfigurationManager.AppSettings["DIR_REPOSITORIO"]+"Podcasts\\" + imgori, ConfigurationManager.AppSettings["DIR_REPOSITORIO"]+"Podcasts\\" + imgNew.Insert(imgNew.LastIndexOf('.'), "_" + width.ToString()), calid, width, height)))
                    {
                        Danger(frmModal, "Error en el alta de la redimensión.");
                        return false;
                    }
                }
             }

            return true;
        }

        /// <summary>
        /// Mirrors the podcast helper, with the Episodio_[id].jpg pattern,
        /// NormalizarEpisodioPicture for the database name, and the same folder, quality and
        /// widths.
        /// </summary>
        bool ProcesarArchivoEpisodioUpload(EpisodioPodcastDTO episodioPodcast)
        {
            List<int> Redimensiones = new List<int> { 300, 640, 1000 };
            int calid = 75; //calidad: predeterminada 
            int height = 0;

            string NameFormat = "Episodio_[id].jpg";

            if (episodioPodcast.PictureUpload != null)
            {
                //obtengo el nombre a grabar en BD
                string imgori = SubirArchivo(episodioPodcast.PictureUpload, episodioPodcast.Id, NameFormat, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Podcasts");
                var imgNew = Path.ChangeExtension(imgori, ".jpg");

                // As above, an empty name skips the database call and fails the step.
                if (imgori == string.Empty || PodcastBLL.NormalizarEpisodioPicture(episodioPodcast.Id, imgNew) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }
        
                foreach (int width in Redimensiones)
                {
                    // For episode 9 at width 300, Episodio_9.jpg yields Episodio_9_300.jpg next to
                    // the original.
                    if (!ProcesarArchivoRedimension(new RedimensionData(ConfigurationManager.AppSettings["DIR_REPOSITORIO"]+"Podcasts\\" + imgori, ConfigurationManager.AppSettings["DIR_REPOSITORIO"]+"Podcasts\\" + imgNew.Insert(imgNew.LastIndexOf('.'), "_" + width.ToString()), calid, width, height)))
                    {
                        Danger(frmModal, "Error en el alta de la redimensión.");
                        return false;
                    }
                }
             }

            return true;
        }
        #endregion
    }
}
