/*
 * Provides the subscriptions screen: base view, search partial, JSON grid and Excel export
 * filtered by QSuscripcion, plus a session-checked delete, all through SuscripcionesBLL. Grid and
 * delete failures log the exception, set status 404 and call Danger under frmSusc before returning
 * a fallback JSON result.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class SuscripcionesController : BaseController
    {
        private const string frmSusc = "Suscripciones";

        /// <summary>
        /// Pantalla Base
        /// </summary>
        /// <returns></returns>
        [NoDirectAccess]
        public ActionResult Suscripciones()
        {
            return View();
        }

        /// <summary>
        /// Obtiene JSON Para Grilla
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        public JsonResult LlenarJSONGrilla(QSuscripcion q)
        {
            // An empty list is the fallback body if the BLL call throws.
            IList<SuscripcionGrillaDTO> lista = new List<SuscripcionGrillaDTO>();

            try
            {
                lista = SuscripcionesBLL.LlenarJSONGrilla(q);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmSusc, "No Se Lograron Recuperar Resultados. Vuelva a Intentar.");
            }

            JsonResult j = Json(new{draw = 0, data = lista}, JsonRequestBehavior.AllowGet);
            // Removes the serializer's size limit, since the grid returns the full list in one
            // response.
            j.MaxJsonLength = int.MaxValue;

            return j;
        }//LlenarJSONGrilla

        /// <summary>
        /// Partial View Busqueda Simple
        /// </summary>
        /// <returns></returns>
        public ActionResult Busqueda()
        {
            return PartialView("Busqueda");
        }

        /// <summary>
        /// Like the Shares delete, this action answers POST requests only.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult DeleteById(int id)
        {
            try
            {
                // The BLL returns an affected-row count; only a positive count counts as deleted.
                if (SuscripcionesBLL.DeleteById(id) > 0)
                {
                    Success(frmSusc, "¡Registro Eliminado Con Éxito!");
                    return Json(new { delete = true });
                }
                else
                {
                    // A zero count is turned into an exception so it shares the catch's logging,
                    // 404 status and error message. Unlike the shares delete, a missing row is
                    // reported as an error.
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmSusc, "Error Al Eliminar El Registro. Vuelva A Intentar.");
            }

            return Json(new { delete = false });
        }//DeleteById

        public JsonResult GetExcelContactsTemplate(QSuscripcion q)
        {
            // The export query is deferred in a lambda and handed with the form key to
            // GenerarExcelCompleto.
            return GenerarExcelCompleto(() =>
            {
                return SuscripcionesBLL.GetExcelContactsTemplate(q);
            },
            frmSusc);
        }
    }
}
