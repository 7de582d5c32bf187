/*
 * Serves the back-office case study screens: the list page, JSON grid, create/edit modal,
 * image-position drop-down, delete, show/hide toggle and save. Each case keeps its files in its
 * own folder, DIR_CASOSESTUDIO followed by the case id. GuardarCasoDeEstudio saves the record,
 * then hands the optional picture to ProcesarImagenUpload and the optional Spanish and English
 * attachments to ProcesarAdjuntoUpload; these store the files in that folder and record their
 * names through CasosDeEstudioBLL. A save reports success only when the record and every supplied
 * file were processed. The modal builds an attachment download link from URL_DESCARGA and the case
 * id encrypted with strKey.
 */
using BackendPortal.BLL;
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using BackendPortal.Models.VM;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO.Compression;
using ImageProcessor.Imaging.Formats;
using BackendPortal.Models.DTO;
using BackendPortal.Models;

namespace BackendPortal.Controllers
{
    public class CasosDeEstudioController : BaseController
    {

        /// <summary>
        /// Form key for messages and name of the list view.
        /// </summary>
        private const string  frmCasosDeEstudio = "CasosDeEstudio";
        public ActionResult CasosDeEstudio()
        {
            return View(frmCasosDeEstudio);
        }

        

        #region Grilla
            /// <summary>
            /// Metodo que trae el json de los casos de estudio
            /// </summary>
            /// <returns></returns>
            public JsonResult LlenarJSONGrillaCasosDeEstudio()
            {
                // Starts empty so a failed query still serializes as an empty data array.
                IList<CasoDeEstudioDTO> lista = new List<CasoDeEstudioDTO>();
            
                try
                {
                    lista = CasosDeEstudioBLL.GetCasosEstudio();
                }
                catch(Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmCasosDeEstudio, "Ocurrió un error al obtener los casos de estudio.");
                }
                // No AllowGet is passed, so MVC refuses GET requests for this JSON and the grid
                // has to fetch it by POST; MaxJsonLength is raised so a large list is not refused
                // by the serializer's default limit.
                var jsonResult = Json(new {data = lista.ToArray() });
                jsonResult.MaxJsonLength = int.MaxValue;
                return jsonResult;
            }
        #endregion

        #region Vistas
            public ActionResult ModalCasoDeEstudio(int? IdCasoEstudio)
            {
            CasosDeEstudioVM casoEstudioVM = new CasosDeEstudioVM();
            // A null id opens the form for a new case; the Modo string comes back on save, where
            // only "ALTA" inserts.
            if (IdCasoEstudio == null)
            {
                casoEstudioVM.Modo = "ALTA";
                casoEstudioVM.Titulo = "Nuevo Caso de Estudio";
            }
            else
            {
                casoEstudioVM.Modo = "EDICION";
                casoEstudioVM.Titulo = "Edición Caso de Estudio";
                // There is no try block here, so an exception from loading the case or encrypting
                // its id propagates out of the action.
                casoEstudioVM.Caso = CasosDeEstudioBLL.GetCasoEstudioById((int)IdCasoEstudio);
                //Links de descarga del attachment
                string urlDescargaAdjunto = ConfigurationManager.AppSettings["URL_DESCARGA"];
                // The link carries the id encrypted with strKey rather than the plain number.
                string idCodificado = Tools.Encrypt(IdCasoEstudio.ToString(), strKey);
                casoEstudioVM.urlDescargaAdjunto = urlDescargaAdjunto + "Case/?id=" + idCodificado;
            }
            return PartialView("_ModalCasoDeEstudio", casoEstudioVM);
            }
            #endregion

            #region Combos
            /// <summary>
            /// Metodo que llena el combo de posiciones de la imagen
            /// </summary>
            /// <param name="identif"></param>
            /// <returns></returns>
            public ActionResult LlenarComboPosImg(string identif)
            {
                BasicSVM obj = new BasicSVM();
           
                try
                {
                    // Fixed options: the Id values top, center and bottom are submitted, and
                    // Descripcion is each option's label.
                    obj.iLista = new List<BasicS>() { new BasicS() { Id = "top", Descripcion = "Top" }, new BasicS() { Id = "center", Descripcion = "Center" }, new BasicS() { Id = "bottom", Descripcion = "Bottom" } };
                    obj.nombre = identif;
                    obj.placeholder = "Seleccione una posicion...";
                }
                catch(Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmCombo, "Error al obtener las opciones");
                }
            
                return PartialView("DDLBasicSCombo", obj);
           
            }
            #endregion
        #region Base de datos

            public JsonResult Eliminar(int idCasoEstudio)
            {
                try
                {
                    // The session is read here; with none, the method returns success = false and
                    // adds no message. The user id goes to CasosDeEstudioBLL.Eliminar, whose
                    // affected-row count must be above zero.
                    Sesion s = ObtenerSesion();
                    if (s != null)
                    {
                        if (CasosDeEstudioBLL.Eliminar(idCasoEstudio, s.UserID) > 0)
                    {
                            Success(frmCasosDeEstudio, "El Caso de estudio fué eliminado correctamente.");
                            return Json(new { success = true });
                        }
                    Danger(frmCasosDeEstudio,"Error al eliminar el caso de estudio.");
                    }
                }
                catch(Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmCasosDeEstudio,"Error borrando el caso de estudio.");
                }
                return Json(new { success = false });
            }

            [CheckSession]
            public JsonResult Habilitar(int idCasoEstudio, int Visible)
            {
                try
                {
                    // Habilitar returns an affected-row count; the message reads Deshabilitado
                    // when Visible is 1 and Habilitado for any other value.
                    if (CasosDeEstudioBLL.Habilitar(idCasoEstudio, Visible) > 0)
                    {
                        Success(frmCasosDeEstudio,
                            String.Format("{0}.",
                            Visible == 1 ? "Deshabilitado" : "Habilitado"));
                        return Json(new { success = true });
                    }
                    Danger(frmCasosDeEstudio,"Error al des/habilitar el caso de estudio.");
                }
                catch(Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmCasosDeEstudio, "Error en el procesamiento de des/habilitación.");
                }
                return Json(new { success = false });

            }

            public JsonResult GuardarCasoDeEstudio(CasosDeEstudioVM casoVM)
            {

                // The session is read before validation, and its UserID is used by both the insert
                // and the update below.
                Sesion s = ObtenerSesion();

                // Each flag starts false and becomes true either through a successful upload or
                // because that file was not supplied; all three must be true for success.
                Boolean okNormalizacion = false;
                Boolean okDocs_es = false;
                Boolean okDocs_en = false;

                if (ModelState.IsValid)
                {
                    //Caso Priorizar
                    if(casoVM.Caso.Priorizar == 1)
                    {
                        // Prioritising calls InsightsBLL.Normalizar with the case id and the
                        // "CaseStudy" key before the record is saved.
                        InsightsBLL.Normalizar(casoVM.Caso.IdCaso, "CaseStudy");
                    }
                    // Pub_date is parsed and reformatted to yyyy-MM-dd outside both try blocks, so
                    // a value DateTime.Parse rejects throws out of the action instead of producing
                    // a JSON reply.
                    casoVM.Caso.Pub_date=DateTime.Parse(casoVM.Caso.Pub_date).ToString("yyyy-MM-dd");
                    if (casoVM.Modo == "ALTA")
                    {
                        try
                        {
                            // An empty Title_url falls back to Title_es, and the slug is always
                            // built from Title_url, so changing the relevant title changes the
                            // slug.
                            if (string.IsNullOrEmpty(casoVM.Caso.Title_url))
                            {
                                casoVM.Caso.Title_url = casoVM.Caso.Title_es;
                            }
                            casoVM.Caso.Slug = Tools.GenerarSlug(casoVM.Caso.Title_url);
                            // InsertCasoDeEstudio returns the new id; a value above zero is
                            // success.
                            int idCaso = CasosDeEstudioBLL.InsertCasoDeEstudio(casoVM.Caso, s.UserID);
                            if (idCaso > 0)
                            {
                            string path = (ConfigurationManager.AppSettings["DIR_CASOSESTUDIO"]) + idCaso.ToString();
                            // IdCaso is set before any upload because ProcesarImagenUpload and
                            // ProcesarAdjuntoUpload read it for file names and the folder path.
                            casoVM.Caso.IdCaso = idCaso;
                                // The case's folder must exist before SubirArchivo writes into it;
                                // CreateDirectory does nothing if it is already there.
                                Directory.CreateDirectory(path);
                                //Upload de imagenes.
                                if (casoVM.Caso.PictureUpload != null)
                                {
                                    okNormalizacion = ProcesarImagenUpload(casoVM.Caso);
                                }else
                                {
                                    okNormalizacion = true;
                                }
                                //Upload de adjuntos en el server
                                if (casoVM.Caso.FileUpload_es != null) 
                                {
                                    okDocs_es = ProcesarAdjuntoUpload(casoVM.Caso.FileUpload_es, casoVM.Caso.IdCaso.Value, "es");
                                }else
                                {
                                    okDocs_es = true;
                                }
                                if (casoVM.Caso.FileUpload_en != null)
                                {
                                    okDocs_en = ProcesarAdjuntoUpload(casoVM.Caso.FileUpload_en, casoVM.Caso.IdCaso.Value, "en");
                                }else
                                {
                                    okDocs_en = true;
                                }
                            // A failure in any upload leaves the inserted record and any files
                            // already written in place, and the reply is success = false.
                            if(okNormalizacion && okDocs_es && okDocs_en)
                                {
                                    Success(frmModal,"El alta del caso de estudio fué exitoso.");
                                    return Json(new { success = true });
                                }
                                Danger(frmModal,"Error en el alta del caso de estudio.");
                            
                            }
                        }
                        catch(Exception ex)
                        {
                            Tools.GrabarErrorLog(ex);
                            Response.StatusCode = 404;
                            Danger(frmModal, "Error en el procesamiento de guardado del alta del caso de estudio.");
                        }
                    }
                    else
                    {
                        try
                        {
                            string path = ConfigurationManager.AppSettings["DIR_CASOSESTUDIO"] + casoVM.Caso.IdCaso.ToString();
                            if (string.IsNullOrEmpty(casoVM.Caso.Title_url))
                            {
                                casoVM.Caso.Title_url = casoVM.Caso.Title_es;
                            }
                            casoVM.Caso.Slug= Tools.GenerarSlug(casoVM.Caso.Title_url);
                            // The edit path creates no folder, so it uses the one made when the
                            // case was inserted; UpdateCasoDeEstudio must report a count above
                            // zero before any file is processed.
                            if (CasosDeEstudioBLL.UpdateCasoDeEstudio(casoVM.Caso, s.UserID) > 0)
                            { 
                                //Upload de imagenes.
                                if (casoVM.Caso.PictureUpload != null)
                                {
                                    okNormalizacion = ProcesarImagenUpload(casoVM.Caso);
                                }else
                                {
                                    okNormalizacion = true;
                                }
                                //Upload de adjuntos en el server
                                if (casoVM.Caso.FileUpload_es != null)
                                {
                                    okDocs_es = ProcesarAdjuntoUpload(casoVM.Caso.FileUpload_es, casoVM.Caso.IdCaso.Value, "es");
                                }else
                                {
                                   okDocs_es = true;
                                }
                                if (casoVM.Caso.FileUpload_en != null)
                                {
                                    okDocs_en = ProcesarAdjuntoUpload(casoVM.Caso.FileUpload_en, casoVM.Caso.IdCaso.Value, "en");
                                }else
                                {
                                    okDocs_en = true;
                                }
                                if(okNormalizacion && okDocs_es && okDocs_en)
                                {
                                Success(frmModal,"La edición del caso de estudio se realizó con éxito.");
                                return Json(new { success = true });
                                }
                            Danger(frmModal,"Error en la edicion del caso de estudio.");
                            }
                        Danger(frmModal,"Error en la edición del caso de estudiu.");
                    }
                    catch (Exception ex)
                        {
                            Tools.GrabarErrorLog(ex);
                            Response.StatusCode = 404;
                            Danger(frmModal, "Error en el procesamiento de guardado de actualización del caso de estudio.");
                        }
                    }
                }
                // Every path that has not returned success reaches this line, so this message is
                // added after any more specific one recorded above.
                Danger(frmModal, "Error en los datos del formulario.");
                return Json(new { success = false });
            }
        #endregion
        #region Upload

            private Boolean ProcesarImagenUpload(Models.CasoDeEstudio caso)
            {
                // One resized copy per value, each at JPEG quality 75 with height 0 passed
                // through.
                List<int> resoluciones = new List<int> { 300, 640, 1000 };
                int jpgQuality = 75;
                int height = 0;
                string formatoPorId = "CasoDeEstudioImage_[id].[formato]";
                if (caso.PictureUpload != null)
                {
                    // The picture goes into the case's own folder, named from the pattern with
                    // [id] and [formato] filled in.
                    String path = SubirArchivo(caso.PictureUpload,
                        caso.IdCaso.Value,
                        formatoPorId,
                        ConfigurationManager.AppSettings["DIR_CASOSESTUDIO"]+caso.IdCaso.ToString());
                    // The recorded name always uses .jpg, e.g. "CasoDeEstudioImage_7.png" becomes
                    // "CasoDeEstudioImage_7.jpg".
                    String filenameJPG = System.IO.Path.ChangeExtension(path, ".jpg");

                    // An empty path skips NormalizarPicture, which records the .jpg name and must
                    // report a count above zero.
                    if (path == String.Empty || CasosDeEstudioBLL.NormalizarPicture(caso.IdCaso.Value, filenameJPG) <= 0)
                    {
                        Danger(frmModal, "Error en el alta de la imágen.");
                        return false;
                    }

                    foreach (int resolucion in resoluciones)
                    {
                        // Each copy is written in the same folder with the size before the
                        // extension, e.g. 300 turns "CasoDeEstudioImage_7.jpg" into
                        // "CasoDeEstudioImage_7_300.jpg"; the first failed resize returns false.
                        if (!ProcesarArchivoRedimension(
                            new RedimensionData(ConfigurationManager.AppSettings["DIR_CASOSESTUDIO"] +caso.IdCaso+ "\\" + path,
                                ConfigurationManager.AppSettings["DIR_CASOSESTUDIO"] +caso.IdCaso+ "\\" + filenameJPG.Insert(filenameJPG.LastIndexOf('.'), "_" + resolucion.ToString()),
                                jpgQuality,
                                resolucion,
                                height
                            )))
                        {
                            Danger(frmModal, "Error en el alta de la redimensión.");
                            return false;
                        }
                    }
                }
                return true;
            }

            private Boolean ProcesarAdjuntoUpload(HttpPostedFileBase FileUpload, int IdCaso, string idioma)
            {
                // The language code is part of the name, so the es and en attachments of one case
                // go to separate files, e.g. "CasoDeEstudioAdjunto_[id]_en.[formato]".
                string formatoPorId = "CasoDeEstudioAdjunto_[id]_"+idioma+".[formato]";
                if (FileUpload != null)
                {                   
                    String path = SubirArchivo(FileUpload, IdCaso, formatoPorId,ConfigurationManager.AppSettings["DIR_CASOSESTUDIO"]+ IdCaso.ToString());

                    // The attachment keeps its uploaded format with no conversion or resizing;
                    // NormalizarAdjunto records the path for that language and must report a count
                    // above zero.
                    if (path == String.Empty || CasosDeEstudioBLL.NormalizarAdjunto(IdCaso, path, idioma) <= 0)
                    {
                        Danger(frmModal, "Error en el alta del adjunto.");
                        return false;
                    }
                }
                // A null file counts as success, matching how the save method treats a missing
                // attachment.
                return true;
            }
        #endregion
    }
}
