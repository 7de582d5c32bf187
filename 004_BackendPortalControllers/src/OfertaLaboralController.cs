/*
 * Runs the job-offer admin screens: page, modal, JSON grid, enable toggle, delete and save, each
 * handing storage to OfertaLaboralBLL. GuardarOferta branches on the Modo that ModalOfertaLaboral
 * puts in the view model. In both branches it accepts only offers whose FechaBaja is absent or not
 * before FechaAlta. Caught failures are logged, answered with status 404 and reported through
 * Danger.
 */
using BackendPortal.BLL;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class OfertaLaboralController : BaseController
    {
        private const string frmOfertaLaboral = "OfertaLaboral";

        [NoDirectAccess]
        public ActionResult OfertaLaboral()
        {
            return View(frmOfertaLaboral);
        }


        //Actions para la vista modal
        public ActionResult ModalOfertaLaboral(int? IdOferta)
        {
            // There is no try block here, so an exception from GetOfertaById propagates out of the
            // action instead of being logged. The cast runs only in the non-null branch.
            OfertaLaboralVM olvm = new OfertaLaboralVM();
            if (IdOferta == null)
            {
                olvm.Modo = "ALTA";
                olvm.Titulo = "Nueva Oferta Laboral";
            }
            else
            {
                olvm.Modo = "EDICION";
                olvm.Titulo = "Edición Oferta Laboral";
                olvm.OfertaLaboral = OfertaLaboralBLL.GetOfertaById((int)IdOferta);
            }
            return PartialView("_ModalOfertaLaboral", olvm);
        }

        public JsonResult LlenarJSONGrillaOfertaLaboral()
        {
            // Remains empty when the query throws, so the response still carries a data array.
            IList<OfertaLaboralDTO> ofertas = new List<OfertaLaboralDTO>();

            try
            {
                ofertas = OfertaLaboralBLL.GetOfertas();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmOfertaLaboral, "Error al obtener las Ofertas Laborales.");
            }

            var result = new
            {
                data = ofertas.ToArray()
            };
            // This result is built without JsonRequestBehavior.AllowGet, so MVC refuses to return
            // it to GET requests. MaxJsonLength is lifted so large lists serialize.
            var jsonResult = Json(result);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        // action para habilitar y deshabilitar ofertas

        [CheckSession]
        public JsonResult HabilitarOferta(int IdOferta, bool Habilitado)
        {
            try
            {
                // Habilitado is the offer's current state: the BLL receives its negation, and the
                // message names the resulting state, so Habilitado = true yields Deshabilitado.
                if (OfertaLaboralBLL.HabilitarOferta(IdOferta, !Habilitado) > 0)
                {
                    Success(frmOfertaLaboral, $"{(Habilitado ? "Deshabilitado" : "Habilitado")}.");
                    return Json(new { success = true });
                }
                else Danger(frmOfertaLaboral, "Error al des/habilitar la Oferta Laboral");
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmOfertaLaboral, "Error en el procesamiento de des/habilitación."); 
            }
            return Json(new { success = false });
        }

        [CheckSession]
        public JsonResult EliminarOferta(int IdOferta)
        {
            try
            {
                // Success means the BLL reported more than zero affected rows.
                if (OfertaLaboralBLL.EliminarOferta(IdOferta) > 0)
                {
                    Success(frmOfertaLaboral, "Se eliminó correctamente la Oferta Laboral.");
                    return Json(new { success = true });
                }
                else
                    Danger(frmOfertaLaboral, "Error al borrar la Oferta Laboral.");
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmOfertaLaboral, "Error al borrar la Oferta Laboral. ");
            }
            return Json(new { success = false });
        }

        [CheckSession]
        public JsonResult GuardarOferta(OfertaLaboralVM olvm)
        {
            try
            {
                // There is no ModelState check here; the date rule below is the only validation
                // before the BLL.
                var oferta = olvm.OfertaLaboral;
                if (olvm.Modo == "ALTA")
                {
                    // Passes when FechaBaja is null or not earlier than FechaAlta; equal dates
                    // pass. A broken rule is reported under frmModal, while BLL outcomes use
                    // frmOfertaLaboral.
                    if (oferta.FechaAlta <= oferta.FechaBaja || oferta.FechaBaja == null)
                    {
                        // Insert reports a bool, while the update below reports a count checked
                        // against zero.
                        if (OfertaLaboralBLL.InsertOfertaLaboral(oferta))
                        {
                            Success(frmOfertaLaboral, "Alta de Oferta Laboral exitosa.");
                            return Json(new { success = true });
                        }
                        Danger(frmOfertaLaboral, "Error al insertar la Oferta Laboral.");
                    }
                    else
                        Danger(frmModal, "El campo Fecha Baja no puede ser menor a Fecha Alta.");

                }
                else
                {
                    if (oferta.FechaAlta <= oferta.FechaBaja || oferta.FechaBaja == null)
                    {
                        if (OfertaLaboralBLL.UpdateOfertaLaboral(oferta) > 0)
                        {
                            Success(frmOfertaLaboral, "Actualización de Oferta Laboral exitosa.");
                            return Json(new { success = true });
                        }
                        Danger(frmOfertaLaboral, "Error al actualizar la Oferta Laboral.");
                    }
                    else
                        Danger(frmModal, "El campo Fecha Baja no puede ser menor a Fecha Alta.");
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmOfertaLaboral, "Error al guardar.");
            }

            return Json(new { success = false });
        }
    }
}
