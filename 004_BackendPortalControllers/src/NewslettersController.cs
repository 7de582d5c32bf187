/*
 * Back-office controller for newsletters: a JSON grid, a visibility switch, delete, an area
 * dropdown, an add/edit modal and save. SaveData writes the record first, which in ALTA mode
 * yields its id, and only then processes the image, because the image's name and its normalisation
 * call use that id. Images live in the folder named by the DIR_NEWSLETTERS setting, which is held
 * in imgRuta.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class NewslettersController : BaseController
    {
        private const string frmNews = "Newsletters";
        /// <summary>
        /// Read whenever a controller instance is created. It serves as the upload folder and as
        /// the prefix of the resize paths, so the setting has to end with a path separator.
        /// </summary>
        private string imgRuta = ConfigurationManager.AppSettings["DIR_NEWSLETTERS"];

        [NoDirectAccess]
        public ActionResult Newsletters()
        {
            return View();
        }

        [HttpPost]
        public JsonResult LlenarJSONGrilla()
        {
            IList<NewsletterGrillaDTO> Newsletters = new List<NewsletterGrillaDTO>();
            try
            {
                Newsletters = NewslettersBLL.LlenarGrilla();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNews, "Error Al Obtener Los Newsletters. Vuelva A Intentar.");
            }
            // Rows are wrapped under data. If the query failed, the list stays empty and the grid
            // receives no rows.
            return new JsonResult { Data = new { data = Newsletters }, MaxJsonLength = Int32.MaxValue, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [CheckSession]
        [HttpPost] 
        public JsonResult SetVisible(int id, int state)
        {
            try
            {
                // A positive row count counts as success. A count of 0 returns success = false
                // without any message.
                if(NewslettersBLL.SetearVisible(id, state) > 0)
                {
                    Success(frmNews, "Cambio Realizado Con Éxito!");
                    return Json(new { success = true });
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNews, "Error Al Setear La Visibilidad. Vuelva A Intentar.");
            }
            return Json(new { success = false });
        }

        [CheckSession]
        [HttpPost]
        public JsonResult DeleteById(int id)
        {
            try
            {
                if(NewslettersBLL.DeleteById(id) > 0)
                {
                    Success(frmNews, "¡Registro Borrado Con Éxito!");
                    return Json(new { success = true });
                }

                // A count of 0 is turned into an exception, so it shares the catch's logging,
                // status code and message.
                throw new Exception();
                
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmNews, "Error Al Borrar El Registro. Vuelva A Intentar.");
            }
            return Json(new { success = false });
        }

        public ActionResult LlenarComboArea(string identif)
        {
            // Passes the BLL query to the shared LlenarBasicCombo helper as a lambda, rather than
            // passing its result.
            return LlenarBasicCombo(identif, "Seleccione Un Área...", () => NewslettersBLL.LlenarComboArea());
        }

        public ActionResult Modal(int? id)
        {
            NewsletterVM ob = new NewsletterVM();
            if(id != null) 
            {
                int Id = id.Value;
                ob.Modo = "EDICION";
                ob.TituloVM = "Edición De Newsletter";
                ob.Newsletter = NewslettersBLL.GetNewsletterById(Id);
                // The Id is set from the requested value whatever the loaded record carries, so
                // the edit form keeps the id it was opened with.
                ob.Newsletter.Id = Id; 
            }
            else 
            {
                ob.Modo = "ALTA";
                ob.TituloVM = "Alta De Newsletter";
            }
            return PartialView("ModalNewsletter", ob);
        }

        [CheckSession]
        [HttpPost]
        public JsonResult SaveData(NewsletterVM newNletterVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var sesion = ObtenerSesion();
                    // The current user is stamped on the record in either mode.
                    newNletterVM.Newsletter.User = sesion.UserID;

                    if (newNletterVM.Modo == "ALTA")
                    {
                        // The returned id is written back so that ProcesarArchivoUpload can name
                        // the image after it. An id of 0 or less skips the upload and ends in
                        // success = false.
                        newNletterVM.Newsletter.Id = NewslettersBLL.CreateNewsletter(newNletterVM.Newsletter);
                        
                        if(newNletterVM.Newsletter.Id > 0)
                        {
                            if(ProcesarArchivoUpload(newNletterVM.Newsletter))
                            {
                                Success(frmNews, "¡Alta Realizada Con Éxito!");
                                return Json(new { success = true });
                            };
                        }
                    }
                    else if(newNletterVM.Modo == "EDICION"  &&  NewslettersBLL.EditNewsletter(newNletterVM.Newsletter) > 0)
                    {
                        if(ProcesarArchivoUpload(newNletterVM.Newsletter))
                        {
                            Success(frmNews, "¡Edición Realizada Con Éxito!");
                            return Json(new { success = true });
                        }
                    }

                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    if(newNletterVM.Modo == "ALTA")
                    {
                        Danger(frmNews, "Error al Crear El Newsletter. Vuelva a Intentar.");
                    }
                    else
                    {
                        Danger(frmNews, "Error  al Editar El Newsletter. Vuelva a Intentar.");
                    }
                }
            }
            return Json(new { success = false });
        } 

        /// <summary>
        /// Stores the uploaded image in imgRuta and records its name, then writes one copy 640 wide
        /// with _mini inserted before the extension, so X.jpg becomes X_mini.jpg. When no image was
        /// posted, nothing is done and the result is true.
        /// </summary>
        private bool ProcesarArchivoUpload(NewslettersAltaDTO nLetter)
        {
            int Calidad = 75;
            int Medida = 640;
            int Alto = 0;
            
            if (nLetter.ImageUpload != null)
            {
                string image_name = SubirArchivo(nLetter.ImageUpload, nLetter.Id, "Newsletter_[id].[formato]", imgRuta);
                
                if (image_name == string.Empty  ||  NewslettersBLL.NormalizarPicture(nLetter.Id, image_name) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }
                
                if (!ProcesarArchivoRedimension(new RedimensionData(imgRuta + image_name, imgRuta + image_name.Insert(image_name.LastIndexOf('.'), "_mini"), Calidad, Medida, Alto)))
                {
                    Danger(frmModal, "Error en el alta de la redimensión.");
                    return false;
                }
            }
            return true;
        }

    }
}
