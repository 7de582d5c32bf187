/*
 * Serves the admin screens for international link records: the page, grid JSON, a type combo,
 * create and edit modals, saving and deletion. Guardar sends "ALTA" to an insert and every other
 * mode to an update, both through VinculosInternacionalesBLL with the session user.
 * ProcesarArchivoUpload then stores any posted image in the configured directory, records it
 * through the BLL and writes a single copy 150 pixels wide. Alerts are queued under the page,
 * modal or home keys, and responses are JSON result wrappers.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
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
    public class VinculosInternacionalesController : BaseController
    {
        /// <summary>
        /// This string is both the view name returned by the page action and the key for page-level
        /// alerts.
        /// </summary>
        private const string frmVinculosInternacionales = "VinculosInternacionales";

        [NoDirectAccess]
        public ActionResult VinculosInternacionales()
        {
            return View(frmVinculosInternacionales);
        }

        /// <summary>
        /// On an exception the grid receives an empty array, status 404 and a Danger alert. The
        /// list is converted to an array before wrapping.
        /// </summary>
        public JsonResult LlenarJSONGrillaVinculosInternacionales()
        {
            IList<VinculosInternacionalesDTO> vinculosInternacionales = new List<VinculosInternacionalesDTO>();

            try
            {
                vinculosInternacionales = VinculosInternacionalesBLL.ObtenerVinculosInternacionales();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVinculosInternacionales, "Error al obtener los Vínculos Internacionales");
            }
            var returnGrilla = new RespuestaGrilla<VinculosInternacionalesDTO[]>(vinculosInternacionales.ToArray());
            var result = Json(returnGrilla, JsonRequestBehavior.AllowGet);
            result.MaxJsonLength = int.MaxValue;
            return result;
        }

        public ActionResult GetComboVinculos(string identif)
        {
            return LlenarBasicCombo(identif, "tipos vinculos", () => VinculosInternacionalesBLL.GetComboVinculos());
        }


        /// <summary>
        /// If loading fails the modal is still returned, with status 404 and a view model whose
        /// mode, title and button were never set.
        /// </summary>
        [NoDirectAccess]
        public ActionResult Editar(int id)
        {
            var returnEdit = new VinculosInternacionalesModalVM();

            try
            {
                var vinculosInternacionales = VinculosInternacionalesBLL.ObtenerVinculosInternacionalesById(id);
                returnEdit.vinculosInternacionales = vinculosInternacionales;
                returnEdit.modo = "EDICION";
                returnEdit.titulo = "Editar Vínculo Internacional";
                returnEdit.boton = "Guardar";

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVinculosInternacionales, "Error al obtener los datos de Vínculos Internacionales.");
            }
            return PartialView("ModalVinculosInternacionales", returnEdit);
        }

        /// <summary>
        /// Only the mode and labels are set. The record is left as the view model's default for the
        /// form to fill.
        /// </summary>
        [NoDirectAccess]
        public ActionResult Alta()
        {
            var returnEdit = new VinculosInternacionalesModalVM();

            returnEdit.modo = "ALTA";
            returnEdit.titulo = "Nuevo Vínculo Internacional";
            returnEdit.boton = "Guardar";

            return PartialView("ModalVinculosInternacionales", returnEdit);
        }

        [CheckSession]
        [HttpPost]
        public JsonResult Guardar(VinculosInternacionalesModalVM vinculosInternacionalesModalVM)
        {
            // If ModelState is invalid, the only outcome is the form-data Danger alert and a false
            // result.
            if (ModelState.IsValid)
            {
                try
                {
                    var usuario = ObtenerSesion();

                    // Only the exact string "ALTA" inserts. "EDICION", null and any unknown value
                    // all take the update branch.
                    switch (vinculosInternacionalesModalVM.modo)
                    {
                        case "ALTA":

                            int id = VinculosInternacionalesBLL.Insertar(vinculosInternacionalesModalVM.vinculosInternacionales, usuario.UserID);
                            if (id <= 0)
                            {
                                Danger(frmModal, "Error al insertar el Vínculo Internacional.");
                                return Json(new RespuestaResultado<bool>(false));
                            }

                            // The new id is copied onto the entity before the upload because the
                            // file name pattern embeds it.
                            vinculosInternacionalesModalVM.vinculosInternacionales.id = id;
                            // The string returned by the upload step is not checked. Success is
                            // reported even when the image step has queued its own Danger alert.
                            ProcesarArchivoUpload(vinculosInternacionalesModalVM.vinculosInternacionales);
                            Success(frmModal, "El Vínculo Internacional ha sido insertado exitosamente.");
                            return Json(new RespuestaResultado<bool>(true));

                        case "EDICION":
                        default:


                            if (VinculosInternacionalesBLL.Actualizar(vinculosInternacionalesModalVM.vinculosInternacionales, usuario.UserID) <= 0)
                            {
                                Danger(frmModal, "Error al actualizar el Vínculo Internacional.");
                                return Json(new RespuestaResultado<bool>(false));
                            }

                            ProcesarArchivoUpload(vinculosInternacionalesModalVM.vinculosInternacionales);

                            Success(frmModal, "El Vínculo Internacional ha sido actualizado exitosamente.");
                            return Json(new RespuestaResultado<bool>(true));
                    }

                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    // Exceptions are reported under the home alert key and include the mode text,
                    // for example "Error en el procesamiento de ALTA".
                    Danger(frmHome, string.Format("Error en el procesamiento de {0}", vinculosInternacionalesModalVM.modo));
                    return Json(new RespuestaResultado<bool>(false));
                }
            }

            Danger(frmModal, "Error en los datos del formulario.");

            return Json(new RespuestaResultado<bool>(false));
        }

        /// <summary>
        /// The target directory is created whenever it is missing, even when no file was posted.
        /// For example, a stored name "X.png" yields a resized copy "X_150.png", keeping the
        /// original extension. The method returns the stored name, or an empty string on failure.
        /// </summary>
        private string ProcesarArchivoUpload(VinculosInternacionales vinculosInternacionales)
        {
            int quality = 75;
            int height = 0;
            var width = 150;
            string nombreArchivo = "VinculosInternacionales[id].[formato]";
            // The directory prefix is joined to file names by plain concatenation, so the setting
            // needs its own trailing separator.
            string rutaWeb = ConfigurationManager.AppSettings["DIR_VINCULOS_INTERNACIONALES"].ToString();

            if (!Directory.Exists(rutaWeb))
            {
                Directory.CreateDirectory(rutaWeb);
            }

            if (vinculosInternacionales.ImagenUpload != null)
            {
                vinculosInternacionales.image = this.SubirArchivo(vinculosInternacionales.ImagenUpload, vinculosInternacionales.id, nombreArchivo, rutaWeb);
                // The entity's image field is set before the check. If normalizing then fails, the
                // in-memory entity keeps the new name even though an empty string is returned.
                if (vinculosInternacionales.image == string.Empty || VinculosInternacionalesBLL.NormalizarAdjuntoVinculosInternacionales(vinculosInternacionales) <= 0)
                {
                    Danger(frmModal, "Error en el alta del archivo.");
                    return string.Empty;
                }

                if (!ProcesarArchivoRedimension(new RedimensionData(rutaWeb + vinculosInternacionales.image,
                                                                    rutaWeb + vinculosInternacionales.image.Insert(vinculosInternacionales.image.LastIndexOf('.'), "_" + width.ToString()),
                                                                    quality,
                                                                    width,
                                                                    height)))
                {
                    Danger(frmModal, "Error en el alta de la redimensión.");
                    return string.Empty;
                }

            }

            // When no file was posted, this returns whatever image value the posted entity already
            // carried.
            return vinculosInternacionales.image;
        }

        [CheckSession]
        [HttpPost]
        public JsonResult EliminarVinculoInternacional(int id)
        {
            try
            {
                var usuario = ObtenerSesion();
                if (VinculosInternacionalesBLL.Eliminar(id, usuario.UserID) <= 0)
                {
                    Danger(frmVinculosInternacionales, "Error al eliminar el Vínculo Internacional");
                    return Json(new RespuestaResultado<bool>(false));
                }

                Success(frmVinculosInternacionales, "El Vínculo Internacional ha sido eliminado exitosamente.");
                return Json(new RespuestaResultado<bool>(true));
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Danger(frmVinculosInternacionales, "Se produjo un error al eliminar el Vínculo Internacional.");
            }
            return Json(new RespuestaResultado<bool>(false));
        }

    }
}
