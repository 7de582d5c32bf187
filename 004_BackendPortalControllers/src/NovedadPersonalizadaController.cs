/*
 * Mirrors the news controller for personalised news items: page, modal, JSON grid, Excel export,
 * delete, enable toggle and save, with images stored and resized by its own ProcesarArchivoUpload.
 * The grid and the Excel export both rewrite the free-text search the same way before calling
 * NovedadPersonalizadaBLL, so the two must stay in step for the export to match the grid.
 * GuardarNovedadPersonalizada branches on the modo set by ModalNovedadPersonalizada. After an
 * insert it hands the new id to the upload step. Caught errors are logged, answered with status
 * 404 and reported through Danger; successes go through Success.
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
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class NovedadPersonalizadaController : BaseController
    {
        /// <summary>
        /// Serves as the view name and as the message key for the list page. ProcesarArchivoUpload
        /// also uses it as the upload folder name.
        /// </summary>
        private const string frmNovedadPersonalizada = "NovedadPersonalizada";

        [NoDirectAccess]
        public ActionResult NovedadPersonalizada()
        {
            return View(frmNovedadPersonalizada);
        }

        [NoDirectAccess]
        public ActionResult ModalNovedadPersonalizada(int? idNovedadPersonalizada)
        {
            // Without an id the modal opens empty in ALTA mode; with one it loads the record for
            // EDICION. If loading throws, the partial is still returned, with status 404 and modo
            // and titulo unset.
            NovedadPersonalizadaVM vm = new NovedadPersonalizadaVM();
            try
            {
                if (idNovedadPersonalizada.HasValue)
                {
                    vm.novedadPersonalizada = NovedadPersonalizadaBLL.GetNovedadPersonalizadaByID(idNovedadPersonalizada.Value);
                    vm.modo = "EDICION";
                    vm.titulo = "Editar Novedad Personalizada";
                }
                else
                {
                    vm.modo = "ALTA";
                    vm.titulo = "Nueva Novedad Personalizada";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNovedadPersonalizada, "Error al cargar el formulario.");
            }

            return PartialView("ModalNovedadPersonalizada", vm);
        }

        public JsonResult LlenarJSONGrillaNovedadPersonalizada(QBusqueda busqueda)
        {
            // Stays an empty list on failure, so the client still receives { data: [] } with the
            // 404 status.
            IList<NovedadPersonalizadaDTO> novedadPersonalizadas = new List<NovedadPersonalizadaDTO>();

            try
            {
                // Commas and spaces both become '|', one for one: "a, b" turns into "a| b" and
                // then "a||b". Null text is passed through unchanged.
                if (busqueda.Texto != null)
                {
                    busqueda.Texto = busqueda.Texto.Replace(',', '|');
                    busqueda.Texto = busqueda.Texto.Replace(' ', '|');
                }
                novedadPersonalizadas = NovedadPersonalizadaBLL.GetNovedadPersonalizadas(busqueda);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNovedadPersonalizada, "Error al obtener las novedades personalizadas.");
            }

            var jsonResult = Json(new { data = novedadPersonalizadas.ToArray() }, JsonRequestBehavior.AllowGet);
            // Lifts the serializer's length cap so large grids are not rejected.
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        [CheckSession]
        public JsonResult EliminarNovedadPersonalizada(int idNovedadPersonalizada)
        {
            try
            {
                // The session is read again despite CheckSession; when it is null nothing is
                // deleted and success = false is returned without any message.
                var sesion = ObtenerSesion();
                if (sesion != null) // se valida sesion y datos de inserción
                {
                    NovedadPersonalizadaDTO novedadPersonalizada = new NovedadPersonalizadaDTO
                    {
                        id = idNovedadPersonalizada,
                        UsuarioEdicion = sesion.UserID
                    };
                    // Success requires the BLL to report more than zero; the DTO carries only the
                    // id and the deleting user.
                    if (NovedadPersonalizadaBLL.EliminarNovedadPersonalizada(novedadPersonalizada) > 0)
                    {
                        Success(frmNovedadPersonalizada, "El borrado fue exitoso.");
                        return Json(new { success = true });
                    }
                    else
                        Danger(frmNovedadPersonalizada, "Error al borrar la novedad personalizada.");
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmNovedadPersonalizada, "Error borrando la novedad personalizada.");
            }
            return Json(new { success = false });
        }
        [CheckSession]
        public JsonResult HabilitarNovedadPersonalizada(int idNovedadPersonalizada, int habilitado)
        {
            try
            {
                // habilitado goes to the BLL unchanged; only the messages interpret it, treating 1
                // as enabled and any other value as disabled.
                if (NovedadPersonalizadaBLL.HabilitarNovedadPersonalizada(idNovedadPersonalizada, habilitado) > 0)
                {
                    Success(frmNovedadPersonalizada, $"{ (habilitado == 1 ? "Habilitado" : "Deshabilitado")}.");
                    return Json(new { success = true });
                }
                else
                { Danger(frmNovedadPersonalizada, $"Error en el {(habilitado == 1 ? "Habilitado" : "Deshabilitado")} de la novedad personalizada."); }
            }
            catch (Exception pe)
            {
                Tools.GrabarErrorLog(pe);
                Response.StatusCode = 404;
                Danger(frmNovedadPersonalizada, $"Hubo un error en el {(habilitado == 1 ? "Habilitado" : "Deshabilitado")} de la novedad personalizada.");
            }
            return Json(new { success = false });
        }

        public JsonResult GenerarExcelCompletoNovedadPersonalizadas(QBusqueda busqueda)
        {
            // Applies the same rewrite as the grid before the delegate is built, so the captured
            // busqueda already holds the '|'-separated text when GenerarExcelCompleto runs the
            // query.
            if (busqueda.Texto != null)
            {
                busqueda.Texto = busqueda.Texto.Replace(',', '|');
                busqueda.Texto = busqueda.Texto.Replace(' ', '|');
            }
            return GenerarExcelCompleto(() => NovedadPersonalizadaBLL.GetDataTableCompletoByNovedadPersonalizadas(busqueda), frmNovedadPersonalizada);
        }

        [CheckSession]
        public JsonResult GuardarNovedadPersonalizada(NovedadPersonalizadaVM NovedadPersonalizadaVM)
        {
            if (ModelState.IsValid) // se valida tipo de datos y reglas de validación del DTO
            {
                try
                {
                    // Unlike the news save, the session is checked here; when it is null all work
                    // is skipped and the action returns success = false with no message.
                    var novedadPersonalizadaFRM = NovedadPersonalizadaVM.novedadPersonalizada;
                    var sesion = ObtenerSesion();

                    if (sesion != null)
                    {
                        // The slug is rebuilt from title_es on every save, so renaming the Spanish
                        // title changes the slug.
                        novedadPersonalizadaFRM.slug = Tools.GenerarSlug(novedadPersonalizadaFRM.title_es);

                        if (novedadPersonalizadaFRM.date != null)
                        {
                            // Uses culture-dependent parsing, then the fixed yyyy-MM-dd form;
                            // unparsable text throws into the catch below.
                            novedadPersonalizadaFRM.date = DateTime.Parse(novedadPersonalizadaFRM.date).ToString("yyyy-MM-dd");
                        }

                        // Only the exact string ALTA inserts; any other modo is handled as an
                        // edit.
                        if (NovedadPersonalizadaVM.modo == "ALTA")
                        {
                            novedadPersonalizadaFRM.UsuarioAlta = sesion.UserID; // se completa auditoria
                            int idNovedadPersonalizada = NovedadPersonalizadaBLL.InsertNovedadPersonalizada(novedadPersonalizadaFRM);
                            if (idNovedadPersonalizada > 0)
                            {
                                // The id has to be set before ProcesarArchivoUpload, which reads
                                // it with .Value. A failed upload leaves the insert in place while
                                // the response reports failure.
                                novedadPersonalizadaFRM.id = idNovedadPersonalizada;
                                if (ProcesarArchivoUpload(novedadPersonalizadaFRM))
                                {
                                    Success(frmModal, "Alta de novedad personalizada exitosa.");
                                    return Json(new { success = true });
                                }
                            }
                            Danger(frmModal, "Error en el alta de la novedad personalizada.");
                        }
                        else
                        {
                            novedadPersonalizadaFRM.UsuarioEdicion = sesion.UserID; 
                            // Short-circuit: the picture is processed only when the update changed
                            // at least one row.
                            if (NovedadPersonalizadaBLL.UpdateNovedadPersonalizada(novedadPersonalizadaFRM) > 0 &&
                                ProcesarArchivoUpload(novedadPersonalizadaFRM))
                            {
                                Success(frmModal, "Editado de novedad personalizada exitosa.");
                                return Json(new { success = true });
                            }
                            Danger(frmModal, "Error en la edición de la novedad personalizada.");
                        }
                    }
                }
                catch (Exception e)
                {
                    Tools.GrabarErrorLog(e);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {NovedadPersonalizadaVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { success = false });
        }

        /// <summary>
        /// Returns true when no picture was posted. Otherwise it stores the file, registers its
        /// .jpg name with NormalizarPicture, then requests a resized copy for each width in
        /// ladosJPG, returning false at the first failure.
        /// </summary>
        private bool ProcesarArchivoUpload(NovedadPersonalizadaDTO novedadPersonalizada)
        {
            List<int> ladosJPG = new List<int> { 400, 850 };
            int quality = 75;
            int height = 0;
            string nombre_patron = "NovedadPersonalizada_[id].[formato]";

            if (novedadPersonalizada.PictureUpload != null)
            {
                // id must hold a value here, because .Value is read. Any exception raised in this
                // method is caught by GuardarNovedadPersonalizada. The upload folder is built from
                // frmNovedadPersonalizada, while the resize paths below spell out
                // NovedadPersonalizada, so the two must stay equal.
                var archivo = SubirArchivo(novedadPersonalizada.PictureUpload, novedadPersonalizada.id.Value, nombre_patron, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + frmNovedadPersonalizada);

                // The registered name is forced to .jpg; an empty archivo short-circuits the
                // check, so NormalizarPicture is not called.
                var archivoJPG = Path.ChangeExtension(archivo, ".jpg");
                if (archivo == string.Empty || NovedadPersonalizadaBLL.NormalizarPicture(novedadPersonalizada.id.Value, archivoJPG) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false; // termina aca por error
                }

                // Example: if archivo is NovedadPersonalizada_7.png, the targets are
                // NovedadPersonalizada_7_400.jpg and NovedadPersonalizada_7_850.jpg, both produced
                // from the stored original at quality 75.
                foreach (var lado in ladosJPG)
                {
                    if (!ProcesarArchivoRedimension(new RedimensionData(
                        $"{ConfigurationManager.AppSettings["DIR_REPOSITORIO"]}NovedadPersonalizada\\{archivo}",
                        $"{ConfigurationManager.AppSettings["DIR_REPOSITORIO"]}NovedadPersonalizada\\{archivoJPG.Insert(archivoJPG.LastIndexOf('.'), $"_{lado.ToString()}")}",
                        quality,
                        lado,
                        height
                        )))
                    {
                        Danger(frmModal, "Error en el alta de la redimensión.");
                        return false; // termina aca por error
                    }
                }
            }
            return true;
        }
    }
}
