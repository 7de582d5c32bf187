/*
 * Manages slides: a base view, a create/edit modal, a JSON grid, a delete, a fixed section combo
 * and a save that also handles an uploaded image. The modal fills a SlideVM whose modo ("ALTA" or
 * "EDICION") comes back with the form to GuardarSlide. GuardarSlide inserts or updates through
 * SlideBLL and then hands the slide to ProcesarArchivoUpload. That helper uploads the file with
 * SubirArchivo using the slide's id, passes a .jpg name to SlideBLL.NormalizarImagen, and calls
 * ProcesarArchivoRedimension once per target width. The session user id is stamped as UsuarioAlta
 * or UsuarioEdicion on inserts, updates and deletes.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class SlideController : BaseController
    {
        private const string frmSlide = "Slide";

        /// <summary>
        /// Comienzo del abmc de slide
        /// </summary>
        /// <returns></returns>
        [NoDirectAccess]
        public ActionResult Slide()
        {
            return View(frmSlide);
        }

        /// <summary>
        /// Carga el modal de slide
        /// </summary>
        /// <returns></returns>
        [NoDirectAccess]
        public ActionResult ModalSlide(int? idSlide)
        {
            // Created before the try so the partial view always gets a model, even if loading the
            // slide throws.
            SlideVM SlideVM = new SlideVM();
            try
            {
                // A missing id means a new slide: modo becomes "ALTA" and no slide is loaded. Any
                // id switches to "EDICION" and loads that slide.
                if(idSlide != null)
                {
                    SlideVM.slide = SlideBLL.GetSlideByID((int)idSlide);
                    SlideVM.modo = "EDICION";
                    SlideVM.titulo = "Editar Slide";
                }
                else
                {
                    SlideVM.modo = "ALTA";
                    SlideVM.titulo = "Nuevo Slide";
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmSlide, "Error al cargar el formulario.");
            }

            return PartialView("ModalSlide", SlideVM);
        }//ModalSlide

        /// <summary>
        /// Llena la Grilla de Slides
        /// </summary>
        /// <returns></returns>
        public JsonResult LlenarJSONGrillaSlide()
        {
            IList<Models.DTO.SlideDTO> slides = new List<Models.DTO.SlideDTO>();

            try
            {
                slides = SlideBLL.GetSlides();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmSlide, "Error al obtener los slides.");
            }

            // Unlike the other grids, this one sends no draw field, only data as an array.
            JsonResult j = Json(new { data = slides.ToArray() }, JsonRequestBehavior.AllowGet);
            j.MaxJsonLength = int.MaxValue;

            return j;
        }//LlenarJSONGrilla

        /// <summary>
        /// ACCION: eliminar un slide
        /// </summary>
        /// <param name="idSlide">El ID del slide</param>
        /// <returns></returns>
        [CheckSession]
        public JsonResult EliminarSlide(int idSlide)
        {
            try
            {

                Sesion s = ObtenerSesion();
                // Without a session nothing is deleted, and result = false is returned with no
                // message.
                if (s != null)
                {
                    // Only the id and the deleting user are set, so the BLL receives this partial
                    // DTO rather than a loaded slide.
                    Models.DTO.SlideDTO slide = new Models.DTO.SlideDTO
                    {
                        UsuarioEdicion = s.UserID,
                        id = idSlide,
                    };

                    if (SlideBLL.EliminarSlide(slide) > 0)
                    {
                        Success(frmSlide, "El borrado fue exitoso.");

                        return Json(new { result = true });
                    }
                    else
                    {
                        Danger(frmSlide, "Error al borrar el slide.");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmSlide, "Error borrando el slide.");
            }

            return Json(new { result = false });
        }//EliminarSlide

        /// <summary>
        /// Carga la lista de opciones a mostrar en el combo de "sección" de Slide
        /// </summary>
        /// <param name="identif">El nombre del combobox a generar</param>
        /// <returns></returns>
        public ActionResult LlenarSecciones(string identif)
        {
            BasicSVM combo = new BasicSVM();
            try
            {
                // The list is fixed here: the first entry's Id and text are both the base-class
                // frmHome value, and PiePagina is the only entry whose label differs from its Id.
                combo.iLista = new List<BasicS>
                    {
                        new BasicS() {Id = frmHome, Descripcion = frmHome},
                        new BasicS() {Id = "Destacados", Descripcion = "Destacados"},
                        new BasicS() {Id = "Institucional", Descripcion = "Institucional"},
                        new BasicS() {Id = "PiePagina", Descripcion = "Pie de Página"}
                    };
                combo.nombre = identif;
                combo.placeholder = "Seleccionar una Sección...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                // Reports under frmCombo, not frmSlide, as the output is a combo partial.
                Danger(frmCombo, "Error al obtener las secciones.");
            }

            return PartialView("DDLBasicSCombo", combo);
        }//LlenarSecciones

        [CheckSession]
        public JsonResult GuardarSlide(SlideVM SlideVM)
        {
            // Failing model validation skips every database call and returns respuesta = false.
            if (ModelState.IsValid)
            {
                try
                {
                    Models.DTO.SlideDTO slide = SlideVM.slide;
                    Sesion s = ObtenerSesion();

                    // Only the exact string "ALTA" inserts; any other modo, including null, is
                    // treated as an edit.
                    if(SlideVM.modo == "ALTA")
                    {
                        slide.UsuarioAlta = s.UserID;

                        int idNuevoSlide = SlideBLL.InsertSlide(slide);
                        if(idNuevoSlide > 0)
                        {
                            // The new id must be on the DTO before the upload, because
                            // ProcesarArchivoUpload passes slide.id to SubirArchivo and
                            // NormalizarImagen.
                            slide.id = idNuevoSlide;
                            if (ProcesarArchivoUpload(slide))
                            {
                                Success(frmModal, "Alta de slide exitosa.");
                                return Json(new { respuesta = true });
                            }
                        }

                        // Reached when the insert returns no id or the upload fails; the upload
                        // helper may already have called Danger with its own message.
                        Danger(frmModal, "Error en el alta de slide.");
                    }
                    else
                    {
                        slide.UsuarioEdicion = s.UserID;

                        // Short-circuit: the image is processed only if the update touched at
                        // least one row.
                        if(SlideBLL.UpdateSlide(slide) > 0 && ProcesarArchivoUpload(slide))
                        {
                            Success(frmModal, "Editado de slide exitoso.");
                            return Json(new { respuesta = true });
                        }

                        Danger(frmModal, "Error en la edición del slide.");

                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    // modo is interpolated, so the message names the operation that failed, e.g.
                    // "Error en el procesamiento de ALTA".
                    Danger(frmModal, $"Error en el procesamiento de {SlideVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { respuesta = false });
        }//GuardarSlide

        private bool ProcesarArchivoUpload(Models.DTO.SlideDTO slide)
        {
            // Starts true, so a save without a new image counts as success and skips all file
            // work.
            bool result = true;
            // Target widths; alto = 0 is passed as the height for every one of them.
            List<int> resoluciones = new List<int>() { 480, 600, 800, 1200, 1600, 1900 };
            int calidad = 90;
            int alto = 0;
            string nombreGuardadoSlide = "Slide_[id].[formato]";

            if(slide.imageUpload != null)
            {
                string nombreArchivo = SubirArchivo(slide.imageUpload, slide.id, nombreGuardadoSlide, System.Configuration.ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Slides");
                string nombreArchivoJpg = System.IO.Path.ChangeExtension(nombreArchivo, ".jpg");
                // An empty name from SubirArchivo or a non-positive result from NormalizarImagen
                // stops processing before any resize.
                if(nombreArchivo == string.Empty || SlideBLL.NormalizarImagen(slide.id, nombreArchivoJpg) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }

                // Every width is attempted even after a failure; result only records that at least
                // one failed. For an uploaded foto.png, the jpg name is foto.jpg and the 800
                // target becomes foto_800.jpg under the Slides folder, read from the uploaded
                // foto.png.
                foreach (int res in resoluciones)
                {
                    if (!ProcesarArchivoRedimension(new BackendPortal.Models.RedimensionData(
                        System.Configuration.ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Slides\\" + nombreArchivo,
                        System.Configuration.ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Slides\\" + nombreArchivoJpg.Insert(nombreArchivoJpg.LastIndexOf('.'), "_" + res.ToString()),
                        calidad, res, alto
                    )))
                    {
                        result = false;
                    }
                }
            }

            // One combined message covers any number of failed widths.
            if(!result)
            {
                Danger(frmModal, "Error en el alta de la redimensión.");
            }

            return result;
        }
    }//class
}//namespace
