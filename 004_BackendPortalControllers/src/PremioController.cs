/*
 * Back-office controller for award records. It opens the list page and search panel, serves grid
 * rows, combo lists and an Excel export filtered by a QPremio, and handles create, edit,
 * visibility and delete requests. Guardar stamps the user and dates and saves through PremioBLL.
 * Once the record has a key, it passes the record to ProcesarArchivoUpload, which stores the
 * posted image under the DIR_PREMIOS folder, records its .jpg name and writes resized copies.
 * Replies are Json { Resultado }, with messages queued by Success and Danger under form keys.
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
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class PremioController : BaseController
    {
        /// <summary>
        /// Message key for the list page; frmModalPremio below is the key for the edit modal.
        /// </summary>
        private string frmPremio = "Premios";
        private string frmModalPremio = "ModalPremios";
        /// <summary>
        /// Read from configuration when the controller is created. File names are appended to it
        /// directly, so the setting needs its own trailing separator.
        /// </summary>
        private string imgRuta = ConfigurationManager.AppSettings["DIR_PREMIOS"];

        [NoDirectAccess]

        public ActionResult Premio()
        {
            return View("Premio");
        }

        public ActionResult Modal(int? id)
        {
            var vm = new PremioVM();

            // An id opens EDICION with the stored award, whose Id is set again from the request id
            // after loading. No id opens ALTA with Year preset to the current year.
            if(id != null){
                vm.Premio = PremioBLL.GetPremioById(id);
                vm.Premio.Id = id.Value;

                vm.Titulo = "Edición Premio";
                vm.Modo = "EDICION";
            } else {
                vm.Titulo = "Alta Premio";
                vm.Modo = "ALTA";

                vm.Premio.Year = DateTime.Now.Year;
            }
            
            return PartialView("ModalPremio", vm);
        }

        public JsonResult LlenarJSONGrilla(QPremio q)
        {
            IList<PremioGrillaDTO> listado = new List<PremioGrillaDTO>();

            try
            {
                // On a failed query the grid still gets a valid, empty data array, along with
                // status 404 and an error message.
                listado = PremioBLL.GetPremiosGrilla(q);
            }
            catch (Exception error)
            {
                Tools.GrabarErrorLog(error);

                Response.StatusCode = 404;
                Danger(frmPremio, "Error En La Busqueda. Por Favor Intente Nuevamente.");
            }

            return new JsonResult
            {
                Data = new { data = listado },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                MaxJsonLength = int.MaxValue
            };
        }

        public ActionResult Busqueda()
        {
            return PartialView("Busqueda");
        }

        public ActionResult LlenarAreas(string identif)
        {
            // The placeholder text and the area query, wrapped in a delegate, go to
            // LlenarBasicCombo rather than being run here.
            return LlenarBasicCombo(identif, "Seleccione un Area...", () =>
            {
                return PremioBLL.LlenarComboAreas();
            });
        }

        public ActionResult LlenarFechas(string identif)
        {
            return LlenarBasicCombo(identif, "Seleccione una Año...", () =>
            {
                return PremioBLL.LlenarComboFechas();
            });
        }

        [CheckSession, HttpPost]
        public JsonResult SetVisible(int id, int state)
        {
            try
            {
                // Any result above zero counts as done. A zero result and an exception both fall
                // through to the single error message below.
                if (PremioBLL.SetVisible(id, state) > 0)
                {
                    Success(frmPremio, "Cambio Realizado Con Éxito!");
                    return Json(new { Resultado = true });
                }
            }
            catch (Exception error)
            {
                Tools.GrabarErrorLog(error);
                Response.StatusCode = 404;
            }

            Danger(frmPremio, "Error Al Setear El Estado. Por Favor Vuelva a Intentar.");

            return Json(new { Resultado = false });
        }

        [CheckSession, HttpPost]
        public JsonResult EliminarPremioById(int id)
        {
            try
            {
                var sesion = ObtenerSesion();

                // The session user is passed along with the id. Only an exception queues an error
                // message; a zero result returns Resultado false without one.
                if (PremioBLL.EliminarPremioById(id, sesion.UserID) > 0)
                {
                    Success(frmPremio, "El Registro Se Borró Con Éxito!");
                    return Json(new { Resultado = true });
                }

            }
            catch (Exception error)
            {
                Tools.GrabarErrorLog(error);

                Danger(frmPremio, "El Registro No Se Logró Actualizar. Por Favor Vuelva A Intentar.");
                Response.StatusCode = 404;
            }

            return Json(new { Resultado = false });
        }

        [CheckSession, HttpPost]
        public JsonResult Guardar(PremioVM r)
        {
            // An invalid model returns false with no message.
            if (ModelState.IsValid)
            {
                try
                {
                    var sesion = ObtenerSesion();

                    // The slug is regenerated from Title_Es on every save.
                    r.Premio.Slug = Tools.GenerarSlug(r.Premio.Title_Es);

                    // Only ALTA and EDICION are handled; any other Modo falls through to Resultado
                    // false.
                    if (r.Modo == "ALTA")
                    {
                        r.Premio.UserUp = sesion.UserID;
                        r.Premio.DateUp = DateTime.Now;
                        r.Premio.DateEdition = DateTime.Now;
                        // The new key replaces Id, so the image name and the reply's ultimoid use
                        // it. A key of zero or less skips the image step and returns false.
                        r.Premio.Id = PremioBLL.Insert(r.Premio);

                        if (r.Premio.Id > 0)
                        {
                            bool rdoGuardado = ProcesarArchivoUpload(r.Premio);

                            if (rdoGuardado)
                            {
                                Success(frmModalPremio, "Registro Agregado Con Éxito!");
                                return Json(new { Resultado = true, ultimoid = r.Premio.Id });
                            }
                        }
                    }
                    else if (r.Modo == "EDICION")
                    {
                        r.Premio.UserEdition = sesion.UserID;
                        r.Premio.DateEdition = DateTime.Now;
                        // Editing also resets DateUp to the current time.
                        r.Premio.DateUp = DateTime.Now;

                        if (PremioBLL.Update(r.Premio) > 0)
                        {
                            // As in ALTA, the record is already stored when the image step runs,
                            // so an image failure returns false with the update kept.
                            bool rdoGuardado = ProcesarArchivoUpload(r.Premio);

                            if (rdoGuardado)
                            {
                                Success(frmModalPremio, "Registro Actualizado Con Éxito!");
                                return Json(new { Resultado = true });
                            }
                        }
                    }
                }
                catch (Exception error)
                {
                    // Exceptions here are only logged, with no status change and no message.
                    Tools.GrabarErrorLog(error);
                }


                
            }

            return Json(new { Resultado = false });
        }
        #region Exportar a Excel
        public JsonResult GenerarExcelCompletoPremio(QPremio q)
        {
            // The export query is passed as a delegate to GenerarExcelCompleto, together with the
            // list-page message key.
            return GenerarExcelCompleto(() => { return PremioBLL.GetDataTableCompletoPremio(q); }, frmPremio, 0d);
        }

        #endregion
        #region Carga de Archivos

        bool ProcesarArchivoUpload(PremioAltaDTO premio) 
	    {
		    const int height = 0;
		    const int calid = 75; //calidad: predeterminada 
		    // Widths of the resized copies; processing stops at the first failure.
		    List<int> redimensiones = new List<int>(){150, 300, 640};

	        // With no image posted there is nothing to do, and the save counts as successful.
	        if (premio.ImageUpload != null) 
	        {
                //obtengo el nombre a grabar en BD
	            string imgori = SubirArchivo(premio.ImageUpload, premio.Id, "Premios_[id].[formato]", imgRuta);
                // If SubirArchivo returns Premios_7.png, the recorded name becomes Premios_7.jpg,
                // while the original keeps its own name on disk.
                var imgNew = Path.ChangeExtension(imgori, ".jpg");

	            // An empty name marks a failed upload, and NormalizarPicture runs only when a name
	            // came back.
	            if (imgori == "" || PremioBLL.NormalizarPicture(premio.Id, imgNew) <= 0) 
	            {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
	            } 
	    
	    	    foreach(int width in redimensiones)
	    	    {
	    	        // Reads the original from imgRuta and writes, for example, Premios_7_150.jpg,
	    	        // Premios_7_300.jpg and Premios_7_640.jpg beside it.
	    	        if (!ProcesarArchivoRedimension(new RedimensionData(imgRuta + imgori, imgRuta + imgNew.Insert(imgNew.LastIndexOf('.'), "_" + width.ToString()), calid, width, height)))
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
