/*
 * Back-office controller for Tordevik News entries: a JSON grid, an add/edit modal, save, delete
 * and enable/disable. Guardar reformats the date, stamps the session user as creator or as editor
 * depending on the mode, and calls the BLL insert or update; it handles no file uploads. Each
 * action reports through Success or Danger and answers with a success flag that the client reads.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class TordevikNewsController : BaseController
    {
        private const string frmTordevikNews = "TordevikNews";
        private const string frmCombo = "Combo";

        [NoDirectAccess]
        public ActionResult TordevikNews()
        {
            return View(frmTordevikNews);
        }

        public JsonResult LlenarJSONGrillaTordevikNews()
        {
            IList<TordevikNewsDTO> tordevikNews = new List<TordevikNewsDTO>();
            try
            {
                tordevikNews = TordevikNewsBLL.ObtenerTordevikNews();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmTordevikNews, "Error al obtener el listado de Tordevik News.");
            }
            // Rows go out under data with AllowGet set, and the empty initial list keeps that
            // shape when the query fails.
            return new JsonResult { Data = new { data = tordevikNews.ToArray() }, MaxJsonLength = Int32.MaxValue, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [NoDirectAccess]
        public ActionResult ModalTordevikNews(int? idTordevikNews)
        {
            TordevikNewsVM ob = new TordevikNewsVM();

            try
            {
                // A value loads the entry and selects EDICION, while null selects ALTA with an
                // empty model. If loading throws, the partial is still rendered with the model as
                // far as it was filled.
                if(idTordevikNews != null) 
                {
                    ob.tordevikNews = TordevikNewsBLL.ObtenerTordevikNewsById(idTordevikNews.Value);
                    ob.modo = "EDICION";
                    ob.titulo = "Editar Tordevik News";
                    ob.boton = "Guardar";
                }
                else 
                {
                    ob.modo = "ALTA";
                    ob.titulo = "Nuevo Tordevik News";
                    ob.boton = "Guardar";
                }
              
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al cargar el formulario de TordevikNews.");
            }

            return PartialView("ModalTordevikNews", ob);
        }

        [CheckSession]
        [HttpPost]
        public JsonResult Guardar(TordevikNewsVM tordevikNewsVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var sesion = ObtenerSesion();

                    // With no session nothing is saved, and the method falls through to success =
                    // false without a message.
                    if (sesion != null)
                    {
                        // Only a non-null date is rewritten as yyyy-MM-dd. Parse uses the server
                        // culture, and unparseable text throws into the catch.
                        if(tordevikNewsVM.tordevikNews.date != null) 
                        {
                            tordevikNewsVM.tordevikNews.date = DateTime.Parse(tordevikNewsVM.tordevikNews.date).ToString("yyyy-MM-dd");
                        }

                        // ALTA inserts and returns at once. Any other Modo value is handled as an
                        // edit below.
                        if (tordevikNewsVM.modo == "ALTA")
                        {
                            tordevikNewsVM.tordevikNews.UsuarioAlta = sesion.UserID;
                            int idTordevik = TordevikNewsBLL.Insertar(tordevikNewsVM.tordevikNews);

                            if (idTordevik <= 0)
                            {
                                Danger(frmModal, "Error al insertar el registro de Tordevik News.");
                                return Json(new { success = false });
                            }

                            // The new id is set on the model, but the response carries only the
                            // success flag.
                            tordevikNewsVM.tordevikNews.id = idTordevik;
                            Success(frmModal, "El registro de Tordevik News ha sido insertado exitosamente.");
                            return Json(new { success = true });
                        }

                        // Edit
                        tordevikNewsVM.tordevikNews.UsuarioEdicion = sesion.UserID;
                        // The edit counts as successful only if at least one row was affected.
                        // Otherwise the client gets success = false with an error message.
                        if (TordevikNewsBLL.Actualizar(tordevikNewsVM.tordevikNews) <= 0)
                        {
                            Danger(frmModal, "Error al actualizar el registro de Tordevik News.");
                            return Json(new { success = false });
                        }

                        Success(frmModal, "El registro de Tordevik News ha sido actualizado exitosamente.");
                        return Json(new { success = true });
                    }

                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {tordevikNewsVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, $"Error en los datos del formulario.");
            }

            return Json(new { success = false });
        }

        [CheckSession]
        [HttpPost]
        public JsonResult EliminarTordevikNews(int id)
        {
            try
            {
                var sesion = ObtenerSesion();
                // Passes the session user along with the id. A result of 0 or less is reported as
                // a failure. This catch leaves the status code unchanged.
                if(TordevikNewsBLL.Eliminar(id,sesion.UserID) <= 0) 
                {
                    Danger(frmTordevikNews, "Error al eliminar el registro de Tordevik News");
                    return Json(new { success = false });
                }
                   
                Success(frmTordevikNews, "El registro de Tordevik News ha sido eliminado exitosamente.");
                return Json(new { success = true });
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Danger(frmTordevikNews, "Se produjo un error al eliminar el registro de Tordevik News.");
            }
            return Json(new { success = false });
        }

        [CheckSession]
        [HttpPost]
        public JsonResult HabilitarTordevikNews(int id, int habilitado)
        {
            try
            {
                // A positive result from the BLL is success. The message wording follows the
                // requested state, with 1 meaning Habilitado.
                if (TordevikNewsBLL.HabilitarTordevikNews(id, habilitado) > 0)
                {
                    Success(frmTordevikNews, $"{ (habilitado == 1 ? "Habilitado" : "Deshabilitado")}.");
                    return Json(new { success = true });
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
            }

            // Reached both when no row was affected and after an exception, which is logged first.
            // The text names the action that was attempted.
            Danger(frmTordevikNews, "Error en el módulo de Tordevik News, al intentar " + $"{ (habilitado == 1 ? "Habilitar." : "Deshabilitar.")}");
            return Json(new { success = false });
        }

    }
}
