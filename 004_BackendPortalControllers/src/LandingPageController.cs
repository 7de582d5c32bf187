/*
 * Serves the back-office screens for landing pages: a JSON grid, an add/edit modal, two dropdown
 * partials, and save, enable and delete actions. GuardarLandingPage is the main path. It may first
 * create a campaign and store its id on the landing, may call the priority normalisation, and
 * reformats the publication date. It then inserts or updates the landing, and only afterwards
 * creates the landing's folder and processes the picture and the Spanish and English attachments,
 * whose file names and BLL calls need the landing id. Failures are logged with
 * Tools.GrabarErrorLog, reported through Danger and answered with success = false; success = true
 * is returned only when every step of a save succeeded.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class LandingPageController : BaseController
    {
        /// <summary>
        /// View name, and the key passed to Success and Danger for messages shown on the main
        /// landing page screen.
        /// </summary>
        private const string frmLandingPage = "LandingPage";

        // GET: LandingPage
        public ActionResult LandingPage()
        {
            return View(frmLandingPage);
        }

        public JsonResult LlenarJSONGrillaLandingPage()
        {
            // Starts as an empty list so that, if the query throws, the response still carries an
            // empty data array rather than null.
            IList<LandingPageDTO> Landings = new List<LandingPageDTO>();
            try
            {
                Landings = LandingPageBLL.GetLandingPages();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                // The status code marks the request as failed, while the body is still the data
                // wrapper built below.
                Response.StatusCode = 404;
                Danger(frmLandingPage, "Ocurrió un error al obtener los datos.");
            }
            // Rows are wrapped under a data property, and MaxJsonLength is raised past the
            // serializer's default limit. No JsonRequestBehavior.AllowGet is set, so MVC refuses
            // to return this result to a GET request.
            return new JsonResult { Data = new { data = Landings.ToArray() }, MaxJsonLength = Int32.MaxValue };
        }

        /// <summary>
        /// A null id selects mode ALTA with an empty landing. A value selects EDICION, loads that
        /// landing and builds the download link for its dossier.
        /// </summary>
        public ActionResult ModalLandingPage(int? IdLanding)
        {
            LandingPageVM LandingVM = new LandingPageVM();

            if (!IdLanding.HasValue)
            {
                LandingVM.Modo = "ALTA";
                LandingVM.Titulo = "Nueva Landing Page";
            }
            else
            {
                LandingVM.Modo = "EDICION";
                LandingVM.Titulo = "Edición Landing Page";
                LandingVM.Landing = LandingPageBLL.GetLandingPageById(IdLanding.Value);

                string RutaBase = ConfigurationManager.AppSettings["URL_DESCARGA"];
                // The id is encrypted with strKey before it goes into the query string, so the
                // link carries the encrypted text rather than the plain id: for id 12, the link is
                // URL_DESCARGA + "Dossier/?id=" + the encrypted form of "12".
                string IDenc = Tools.Encrypt(IdLanding.ToString(), strKey);
                
                LandingVM.urlDescargaAdjunto = RutaBase + "Dossier/?id=" + IDenc;
            }

            return PartialView("_ModalLandingPage", LandingVM);
        }

        /// <summary>
        /// Returns the fixed image positions top, center and bottom as a dropdown partial. identif
        /// is passed through as the combo's nombre, so the same action can feed several fields.
        /// </summary>
        public ActionResult LlenarComboPosImg(string identif)
        {
            BasicSVM ob = new BasicSVM();

            try
            {
                ob.iLista = new List<Models.BasicS>() {
                    new Models.BasicS() { Id= "top", Descripcion = "Top"},
                    new Models.BasicS() { Id= "center", Descripcion = "Center"},
                    new Models.BasicS() { Id= "bottom", Descripcion = "Bottom"},
                };
                ob.nombre = identif;
                ob.placeholder = "Seleccione una posicion...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener las opciones");
            }

            return PartialView("DDLBasicSCombo", ob);
        }

        /// <summary>
        /// Saves the modal form in the mode it carries: ALTA inserts, and any other value updates.
        /// The campaign must exist before the landing so its id can be stored on it, and the
        /// landing must exist before the uploads because folders and file names use its id. The
        /// ALTA and edit branches catch their own exceptions. Any path that does not return inside
        /// a branch falls through to the final Danger and success = false.
        /// </summary>
        public JsonResult GuardarLandingPage(LandingPageVM landingVM)
        {
            BackendPortal.Models.Sesion sesion = ObtenerSesion();

            // Each flag starts false. It is set true either by a successful upload step or because
            // no file was posted for that slot, so a missing file never blocks the save.
            bool picture = false;
            bool adjunto_es = false;
            bool adjunto_en = false;

            try
            {
                if (ModelState.IsValid)
                {
                    #region Nueva Campaña

                    // When a new campaign was typed, it is inserted first and its id replaces
                    // Landing.Campania. A returned id of 0 or less stops the save before the
                    // landing is written.
                    if (landingVM.Landing.NuevaCampania)
                    {
                        try
                        {
                            #region Alta Nueva Campaña 

                            int idCampaña = LandingPageBLL.InsertCampania(landingVM.Landing.TxtCampania);

                            if (idCampaña <= 0)
                            {
                                Danger(frmModal, "Ocurrió un error en el alta de la nueva campaña.");
                                return Json(new { success = false });
                            }
                            else
                            {
                                landingVM.Landing.Campania = idCampaña;
                            }

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Tools.GrabarErrorLog(ex);
                            Response.StatusCode = 404;
                            Danger(frmModal, "Ocurrió un error al insertar una nueva campaña.");
                            return Json(new { success = false });
                        }
                    }

                    #endregion

                    #region Priorizar Landing Page
                    // A Priorizar value of exactly 1 calls InsightsBLL.Normalizar with the
                    // landing's current IdLanding and the tag "Landing". This happens before the
                    // insert or update.
                    if (landingVM.Landing.Priorizar == 1)
                    {
                        InsightsBLL.Normalizar(landingVM.Landing.IdLanding, "Landing");
                    }
                    #endregion

                    // Rewrites the posted date as yyyy-MM-dd. DateTime.Parse reads the text using
                    // the server's culture, and a null or unparseable value throws into the outer
                    // catch.
                    landingVM.Landing.Pub_date = DateTime.Parse(landingVM.Landing.Pub_date).ToString("yyyy-MM-dd");

                    #region Landing Page ALTA 
                    if (landingVM.Modo == "ALTA")
                    {
                        try
                        {
                            #region Insertar Landing Page

                            // A blank Title_url falls back to the Spanish title, so the slug is
                            // always generated from some title text.
                            if (string.IsNullOrEmpty(landingVM.Landing.Title_url)){ landingVM.Landing.Title_url = landingVM.Landing.Title_es; }

                            landingVM.Landing.Slug = Tools.GenerarSlug(landingVM.Landing.Title_url);

                            // A positive return is the new landing id. A return of 0 or less skips
                            // the whole post-insert block and reaches the final error message.
                            int idLanding = LandingPageBLL.InsertLandingPage(landingVM.Landing, sesion.UserID);
                            
                            if (idLanding > 0 )
                            {
                                // The folder path is DIR_LANDINGPAGE followed directly by the id,
                                // with no separator added here. The setting itself therefore has
                                // to end in a path separator: a setting ending in a backslash plus
                                // id 12 gives a folder named 12 inside it.
                                string directorio = ConfigurationManager.AppSettings["DIR_LANDINGPAGE"] + idLanding;

                                // IdLanding is set before the uploads, which read its Value to
                                // name files and to call the BLL.
                                landingVM.Landing.IdLanding = idLanding;                             

                                // CreateDirectory does nothing if the folder already exists, and
                                // it runs before any upload writes into the folder.
                                System.IO.Directory.CreateDirectory(directorio);

                                if (landingVM.Landing.PictureUpload != null)
                                {
                                    picture = ProcesarImagenUpload(landingVM.Landing);
                                }
                                else
                                {
                                    picture = true;
                                }

                                if (landingVM.Landing.FileUpload_es != null)
                                {
                                    adjunto_es = ProcesarAdjuntoUpload(landingVM.Landing.FileUpload_es, landingVM.Landing.IdLanding.Value, "es");
                                }
                                else
                                {
                                    adjunto_es = true;
                                }

                                if (landingVM.Landing.FileUpload_en != null)
                                {
                                    adjunto_en = ProcesarAdjuntoUpload(landingVM.Landing.FileUpload_en, landingVM.Landing.IdLanding.Value, "en");
                                }
                                else
                                {
                                    adjunto_en = true;
                                }
                                // The landing is pinned to the app whether or not the uploads
                                // succeeded.
                                if (landingVM.Landing.FijarApp) {
                                    LandingPageBLL.FijarLandingEnAPP(landingVM.Landing.IdLanding);
                                }

                                // Success is reported only when the picture and both attachments
                                // succeeded. Otherwise the inserted row stays in place, but the
                                // client receives success = false.
                                if (picture && adjunto_en && adjunto_es)
                                {
                                    Success(frmModal, "Alta de landing page exitosa.");
                                    return Json(new { success = true });
                                }
                                else
                                {
                                    Danger(frmModal, "Error en el alta de landing page.");
                                }
                            }


                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Tools.GrabarErrorLog(ex);
                            Response.StatusCode = 404;
                            Danger(frmModal, "Error en el procesamiento de guardado del alta de landing page.");
                        }
                    }
                    #endregion

                    #region Landing Page EDICIÓN
                    else
                    {
                        try
                        {
                            #region Editar Landing Page
                            string directorioLanding = ConfigurationManager.AppSettings["DIR_LANDINGPAGE"] + landingVM.Landing.IdLanding.ToString();

                            if (string.IsNullOrEmpty(landingVM.Landing.Title_url)) { landingVM.Landing.Title_url = landingVM.Landing.Title_es; }

                            landingVM.Landing.Slug = Tools.GenerarSlug(landingVM.Landing.Title_url);

                            // The update must affect at least one row before any file is
                            // processed. Uploads here use the posted IdLanding, which must
                            // therefore have a value.
                            if (LandingPageBLL.UpdateLandingPage(landingVM.Landing, sesion.UserID) > 0)
                            {
                                if (landingVM.Landing.PictureUpload != null)
                                {
                                    picture = ProcesarImagenUpload(landingVM.Landing);
                                }
                                else
                                {
                                    picture = true;
                                }

                                if (landingVM.Landing.FileUpload_es != null)
                                {
                                    adjunto_es = ProcesarAdjuntoUpload(landingVM.Landing.FileUpload_es, landingVM.Landing.IdLanding.Value, "es");
                                }
                                else 
                                {
                                    adjunto_es = true;
                                }

                                if (landingVM.Landing.FileUpload_en != null)
                                {
                                    adjunto_en = ProcesarAdjuntoUpload(landingVM.Landing.FileUpload_en, landingVM.Landing.IdLanding.Value, "en");
                                }
                                else
                                {
                                    adjunto_en = true;
                                }

                                if (landingVM.Landing.FijarApp)
                                {
                                    LandingPageBLL.FijarLandingEnAPP(landingVM.Landing.IdLanding);
                                }

                                if (picture && adjunto_en && adjunto_es)
                                {
                                    Success(frmModal, "La edición de landing page se realizó con éxito.");
                                    return Json(new { success = true });
                                }
                                else
                                {
                                    Danger(frmModal, "Error en la edicion de landing page.");
                                }
                                
                            }
                            // Reached when the update affected no rows, and also after a failed
                            // upload, in which case it follows the Danger already raised above.
                            Danger(frmModal, "Error en la edición de la landing page.");
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Tools.GrabarErrorLog(ex);
                            Response.StatusCode = 404;
                            Danger(frmModal, "Error en el procesamiento de guardado de actualización de landing page.");
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Catches errors raised outside the inner try blocks, such as the date parse or
                // the priority call, and returns at once.
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Ocurrió un error en el procesamiento de guardado de la landing page.");
                return Json(new { success = false });
            }

            // Reached when ModelState is invalid, and also whenever an ALTA or edit branch ends
            // without returning.
            Danger(frmModal, "Error en los datos del formulario.");
            return Json(new { success = false });
        }

        /// <summary>
        /// Changes visibility through the BLL. The success text reads "Deshabilitado" when Visible
        /// is 1 and "Habilitado" otherwise.
        /// </summary>
        [CheckSession]
        public JsonResult Habilitar(int idLanding, int Visible)
        {
            try
            {
                if (LandingPageBLL.Habilitar(idLanding, Visible) > 0)
                {
                    Success(frmLandingPage, $"{(Visible == 1 ? "Deshabilitado" : "Habilitado")}.");
                    return Json(new { success = true });
                }
                Danger(frmLandingPage, "Error al des/habilitar la Landing Page.");
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmLandingPage, "Error en el procesamiento de des/habilitación.");
            }

            return Json(new { success = false });
        }

        /// <summary>
        /// Deletion needs a session, because the user id is passed to the BLL. With a null session
        /// nothing is deleted, and the response is success = false with no message.
        /// </summary>
        public JsonResult Eliminar(int idLanding)
        {
            try
            {
                var sesion = ObtenerSesion();

                if (sesion != null)
                {
                    if (LandingPageBLL.Eliminar(idLanding, sesion.UserID) > 0)
                    {
                        Success(frmLandingPage, "Landing page eliminada correctamente.");
                        return Json(new { success = true });
                    }
                    Danger(frmLandingPage, "Error al eliminar la lading page.");
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmLandingPage, "Error borrando el artículo.");
            }

            return Json(new { success = false });
        }

        /// <summary>
        /// Loads the campaign dropdown from the BLL. If the query throws, the partial is still
        /// rendered, with no options assigned.
        /// </summary>
        public ActionResult LlenarComboCampania(string identif)
        {
            BasicVM ob = new BasicVM();

            try
            {
                ob.iLista = LandingPageBLL.GetCampanias();
                ob.nombre = identif;
                ob.placeholder = "Seleccione una campaña...";

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener las opciones");
            }

            return PartialView("DDLBasicCombo", ob);
        }

        


        #region Métodos Auxiliares

        /// <summary>
        /// Stores the uploaded picture in the landing's folder, records its .jpg name through
        /// NormalizarPicture, and then writes one resized copy for each width in medidas. If
        /// SubirArchivo returns X.png, the database gets X.jpg and the copies are X_300.jpg,
        /// X_640.jpg and X_1000.jpg.
        /// </summary>
        private bool ProcesarImagenUpload(LandingPage landing)
        {
            List<int> medidas = new List<int>() { 300, 640, 1000 };
            int calidad = 75;
            int height = 0;
            string filename = "LandingPageImage_[id].[formato]";

            if (landing.PictureUpload != null)
            {
                string image_name = SubirArchivo(landing.PictureUpload, landing.IdLanding.Value, filename, ConfigurationManager.AppSettings["DIR_LANDINGPAGE"]+ landing.IdLanding.ToString());

                // Only the extension changes, so the recorded name and the names of the copies end
                // in .jpg whatever format was uploaded.
                string filenameJPG = System.IO.Path.ChangeExtension(image_name, ".jpg");

                // An empty name from SubirArchivo, or a NormalizarPicture result of 0 or less,
                // stops the method before any resizing.
                if (image_name != string.Empty && LandingPageBLL.NormalizarPicture(landing.IdLanding.Value, filenameJPG) > 0)
                {
                    // Crear redimensión.
                    foreach (int medida in medidas)
                    {
                        string path = ConfigurationManager.AppSettings["DIR_LANDINGPAGE"] + landing.IdLanding.ToString() + "\\" + image_name;
                        string RutaNormalizada = ConfigurationManager.AppSettings["DIR_LANDINGPAGE"] + landing.IdLanding;
                        // The source is the uploaded file under its returned name. Inserting
                        // before the last dot adds the width, so X.jpg becomes X_640.jpg. The
                        // first size that fails returns false, and any sizes already written stay
                        // on disk.
                        if (!ProcesarArchivoRedimension(new RedimensionData(path, RutaNormalizada + "\\" + filenameJPG.Insert(filenameJPG.LastIndexOf('.'), "_" + medida.ToString()), calidad, medida, height)))
                        {
                            Danger(frmModal, "Error en el alta de la redimensión.");
                            return false;
                        }
                    }
                }
                else
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uploads one language's attachment into the landing's folder and records it through
        /// NormalizarAdjunto. A null file counts as success.
        /// </summary>
        private bool ProcesarAdjuntoUpload(HttpPostedFileBase FileUpload, int IdLanding, string idioma) 
        {
            // For idioma "en", the pattern handed to SubirArchivo is
            // LandingPageAdjunto_[id]_en.[formato], so each language gets its own file name.
            string filename = "LandingPageAdjunto_[id]_" + idioma + ".[formato]";

            if (FileUpload != null)
            {
                string file_name = SubirArchivo(FileUpload, IdLanding, filename, ConfigurationManager.AppSettings["DIR_LANDINGPAGE"] + IdLanding.ToString());
               
                if (file_name == String.Empty || LandingPageBLL.NormalizarAdjunto(IdLanding, file_name, idioma) <= 0) 
                {
                    Danger(frmModal, "Error en el alta del adjunto.");
                    return false;
                }
            }

            return true;
        }

        
        #endregion
    }
}
