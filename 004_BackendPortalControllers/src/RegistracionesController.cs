/*
 * Serves the registrations screen: a base view, a search partial, a JSON grid feed and an Excel
 * export, each reading from SuscripcionesBLL with a QRegistraciones filter. When the grid query
 * throws, the exception is logged, the status code is set to 404 and Danger is called under the
 * frmReg key. An empty list is still returned, so the client gets the same JSON shape either way.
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
    public class RegistracionesController : BaseController
    {
        private const string frmReg = "Registraciones";

        /// <summary>
        /// Pantalla Base
        /// </summary>
        /// <returns></returns>
        [NoDirectAccess]
        public ActionResult Registraciones()
        {
            return View();
        }

        /// <summary>
        /// Obtiene JSON Para Grilla
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        public JsonResult LlenarJSONGrilla(QRegistraciones q)
        {
            // Starts empty so a failed query still serializes as data: [] rather than null.
            IList<RegistracionesDTO> lista = new List<RegistracionesDTO>();

            try
            {
                lista = BackendPortal.BLL.SuscripcionesBLL.LlenarJSONGrillaRegistraciones(q);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmReg, "No Se Lograron Recuperar Resultados. Vuelva a Intentar.");
            }

            JsonResult j = Json(new { draw = 0, data = lista }, JsonRequestBehavior.AllowGet);
            // Lifts the serializer's length limit so large result sets don't fail at serialization
            // time.
            j.MaxJsonLength = int.MaxValue;

            return j;
        }

        /// <summary>
        /// Partial View Busqueda Simple
        /// </summary>
        /// <returns></returns>
        public ActionResult Busqueda()
        {
            return PartialView("Busqueda");
        }

        public JsonResult GetExcelRegistrosTemplate(QRegistraciones q)
        {
            return GenerarExcelCompleto(() =>
            {
                return BackendPortal.BLL.SuscripcionesBLL.GetExcelRegistracionesTemplate(q);
            },
            frmReg);
        }
    }
}
