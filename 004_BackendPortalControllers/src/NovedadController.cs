/*
 * Serves the admin screens for news items (Novedad): the list page and its edit modal, a JSON grid
 * feed, an Excel export, delete and visibility toggles, two dropdown partials, and saving. A save
 * goes from GuardarNovedad to NovedadBLL. When an image was posted, it then passes through
 * ProcesarArchivoUpload, which stores the file, registers a .jpg name and requests resized copies.
 * GuardarNovedad branches on the modo that ModalNovedad puts in the view model, and treats any
 * value other than ALTA as an edit. Caught exceptions are logged with Tools.GrabarErrorLog,
 * answered with status 404 and reported through Danger, while successful paths call Success and
 * return { success = true }.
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
    public class NovedadController : BaseController
    {
        /// <summary>
        /// Serves as the name of the main view and as the key under which Danger and Success report
        /// messages for the list page.
        /// </summary>
        private const string frmNovedad = "Novedad";

        [NoDirectAccess]
        public ActionResult Novedad()
        {
            // Opens the list view with a search model labelled Novedades.
            return View(frmNovedad, new BusquedaNovedadVM("Novedades"));
        }

        [NoDirectAccess]
        public ActionResult ModalNovedad(int? idNovedad)
        {
            // With no id the modal opens empty in ALTA mode; with an id it loads the record and
            // switches to EDICION. If loading throws, the partial view is still returned, with
            // status 404 and a view model whose modo and titulo are unset.
            NovedadVM vm = new NovedadVM();

            try
            {
                if (idNovedad.HasValue)
                {
                    vm.novedad = NovedadBLL.GetNovedadByID(idNovedad.Value);
                    vm.modo = "EDICION";
                    vm.titulo = "Editar Novedad";
                }
                else
                {
                    vm.modo = "ALTA";
                    vm.titulo = "Nueva Novedad";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNovedad, "Error al cargar el formulario.");
            }

            return PartialView("ModalNovedad", vm);
        }
        public JsonResult LlenarJSONGrillaNovedad(QBusquedaNovedad busqueda)
        {
            // Starts as an empty list so that a failed query still yields a well-formed { data: []
            // } payload alongside the 404 status.
            IList<NovedadDTO> novedades = new List<NovedadDTO>();

            try
            {
                novedades = NovedadBLL.GetNovedades(busqueda);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNovedad, "Error al obtener las Novedades.");
            }

            var jsonResult = Json(new { data = novedades.ToArray() }, JsonRequestBehavior.AllowGet);
            // Lifts the serializer's length cap so a large result set is not rejected when it is
            // serialized.
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }
        [CheckSession]
        public JsonResult EliminarNovedad(int idNovedad)
        {
            try
            {
                // Even behind CheckSession the session is read again; when it is null nothing is
                // deleted and the action returns success = false without any message.
                var sesion = ObtenerSesion();
                if (sesion != null) // se valida sesion y datos de inserción
                {
                    // The DTO carries only the id and the current user as UsuarioEdicion; the BLL
                    // result counts as success only when it is above zero.
                    NovedadDTO novedad = new NovedadDTO {
                        id = idNovedad,
                        UsuarioEdicion = sesion.UserID
                    };
                    if (NovedadBLL.EliminarNovedad(novedad) > 0)
                    {
                        Success(frmNovedad, "El borrado fue exitoso.");
                        return Json(new { success = true });
                    }
                    else
                        Danger(frmNovedad, "Error al borrar la Novedad.");
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmNovedad, "Error borrando la Novedad.");
            }
            return Json(new { success = false });
        }
        [CheckSession]
        public JsonResult HabilitarNovedad(int idNovedad, bool value)
        {
            try
            {
                // value is the target visibility and is copied into Visible; the messages turn it
                // into Habilitado or Deshabilitado so the user sees which way the toggle went. No
                // user is attached here, unlike deletion.
                NovedadDTO novedad = new NovedadDTO
                {
                    id = idNovedad,
                    Visible = value
                };

                if (NovedadBLL.HabilitarNovedad(novedad) > 0)
                {
                    Success(frmNovedad, $"{(value ? "Habilitado" : "Deshabilitado")} exitoso.");
                    return Json(new { success = true });
                }
                else { Danger(frmNovedad, $"Error al {(value ? "habilitar" : "deshabilitar")} la Novedad."); }

            }
            catch (Exception pe)
            {
                Tools.GrabarErrorLog(pe);
                Response.StatusCode = 404;
                Danger(frmNovedad, $"Error {(value ? "habilitando" : "deshabilitando")} la Novedad.");
            }

            return Json(new { success = false });
        }
        public JsonResult GenerarExcelCompletoNovedades (QBusquedaNovedad busqueda)
        {
            // Passes a delegate instead of the data, so the query runs only when
            // GenerarExcelCompleto invokes it, with the same search object type the grid uses.
            return GenerarExcelCompleto(() => NovedadBLL.GetDataTableCompletoByNovedades(busqueda), frmNovedad);
        }
        public ActionResult LlenarTipos(string identif)
        {
            // Builds the model for the shared basic combo partial, with identif as the control
            // name. On failure the partial is still rendered with whatever was set, and the
            // message goes under the inherited frmCombo key.
            BasicVM basicVM = new BasicVM();
            try {
                basicVM.iLista = NovedadBLL.ObtenerTipos();
                basicVM.nombre = identif;
                basicVM.placeholder = "Seleccionar un Tipo...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los tipos.");
            }
            return PartialView("DDLBasicCombo", basicVM);
        }
        public ActionResult LlenarOpcionesPosImg(string identif)
        {
            BasicSVM basicSVM = new BasicSVM();
            try
            {
                // The position list is fixed in code, so adding a position means editing these
                // three entries.
                basicSVM.iLista = new List<BasicS>
                {
                    new BasicS { Id = "top", Descripcion = "Top" },
                    new BasicS { Id = "center", Descripcion = "Center" },
                    new BasicS { Id = "bottom", Descripcion = "Bottom" }
                };
                basicSVM.nombre = identif;
                basicSVM.placeholder = "Seleccione una posicion...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener las opciones");
            }
            return PartialView("DDLBasicSCombo", basicSVM);
        }
        [CheckSession]
        public JsonResult GuardarNovedad(NovedadVM novedadVM)
        {
            if (ModelState.IsValid) // se valida tipo de datos y reglas de validación del DTO
            {
                try
                {
                    // ModelState has already covered types and DTO rules; everything below works
                    // on the bound novedad from the posted view model.
                    var novedadFRM = novedadVM.novedad;
                    var sesion = ObtenerSesion();

                    // A present date is parsed with DateTime.Parse under the current culture and
                    // rewritten as yyyy-MM-dd; text that does not parse throws and lands in the
                    // catch below.
                    if (novedadFRM.date != null)
                    {
                        novedadFRM.date = DateTime.Parse(novedadFRM.date).ToString("yyyy-MM-dd");
                    }
                    // The slug is regenerated from title_es on every save, so editing the Spanish
                    // title also changes the slug.
                    novedadFRM.slug = Tools.GenerarSlug(novedadFRM.title_es);
                    
                    // Only the exact string ALTA inserts; any other modo, including null, goes to
                    // update.
                    if (novedadVM.modo == "ALTA")
                    {
                        novedadFRM.UsuarioAlta = sesion.UserID; // se completa auditoria
                        // The new id is copied into the DTO before the upload because the file
                        // step needs it. If the upload then fails, the insert is not undone here
                        // and the response still reports failure.
                        int idNovedad = NovedadBLL.InsertNovedad(novedadFRM);
                        if (idNovedad > 0)
                        {
                            novedadFRM.id = idNovedad;
                            if(ProcesarArchivoUpload(novedadFRM))
                            {
                                Success(frmModal, "Alta de novedad exitosa.");
                                return Json(new { success = true });
                            }
                        }
                        Danger(frmModal, "Error en el alta de la novedad.");
                    }
                    else
                    {
                        novedadFRM.UsuarioEdicion = sesion.UserID; // se completa auditoria
                        // The && short-circuits, so the image is processed only after the update
                        // reports at least one row.
                        if (NovedadBLL.UpdateNovedad(novedadFRM) > 0 && ProcesarArchivoUpload(novedadFRM))
                        {
                            Success(frmModal, "Editado de novedad exitosa.");
                            return Json(new { success = true });
                        }
                        Danger(frmModal, "Error en la edición de la novedad.");
                    }
                }
                catch (Exception e)
                {
                    Tools.GrabarErrorLog(e);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {novedadVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { success = false });
        }

        /// <summary>
        /// Returns true when no image was posted, so a save without a new file goes on. Otherwise
        /// it stores the upload, registers its .jpg name with NormalizarImagen, then requests one
        /// resized copy per width in ladosJPG, stopping at the first failure.
        /// </summary>
        private bool ProcesarArchivoUpload(NovedadDTO novedad)
        {
            List<int> ladosJPG = new List<int> { 640, 1000 };
            int quality = 75;
            int height = 0;
            // SubirArchivo receives this pattern together with novedad.id, so the id must already
            // hold the inserted or edited record's value.
            string nombre_patron = "Novedad_[id].[formato]";

            if (novedad.ImagenUpload != null)
            {
                var archivo = SubirArchivo(novedad.ImagenUpload, novedad.id, nombre_patron, $"{ConfigurationManager.AppSettings["DIR_REPOSITORIO"]}Novedades");

                // The registered name always ends in .jpg, whatever the uploaded format. The empty
                // check comes first, so NormalizarImagen is skipped when nothing was stored.
                var archivoJPG = Path.ChangeExtension(archivo, ".jpg");
                if (archivo == string.Empty || NovedadBLL.NormalizarImagen(novedad.id, archivoJPG) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false; // termina aca por error
                }

                // Example: if archivo is Novedad_12.png, then archivoJPG is Novedad_12.jpg and the
                // loop targets Novedad_12_640.jpg and Novedad_12_1000.jpg, both built from the
                // stored original in the Novedades folder under DIR_REPOSITORIO, at quality 75.
                foreach (var lado in ladosJPG)
                {
                    if (!ProcesarArchivoRedimension(new RedimensionData(
                        $"{ConfigurationManager.AppSettings["DIR_REPOSITORIO"]}Novedades\\{archivo}",
                        $"{ConfigurationManager.AppSettings["DIR_REPOSITORIO"]}Novedades\\{archivoJPG.Insert(archivoJPG.LastIndexOf('.'), $"_{lado.ToString()}")}",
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
