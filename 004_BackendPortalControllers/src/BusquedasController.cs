/*
 * Serves the search screen: its view, the grid data as JSON, an Excel export through the base
 * class token flow, and the search panel partial. A failing grid query is logged, marked with
 * status 404 and an alert, and still answers with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BackendPortal.BLL;
using BackendPortal.Models;

namespace BackendPortal.Controllers
{
    public class BusquedasController : BaseController
    {
        private const string frmBus = "Busquedas";


        public ActionResult Busquedas()
        {
            return View();
        }
        public JsonResult GetExcelBusquedas(Models.Q.QBusquedas q)
        {
            // 25 becomes the worksheet's default column width.
            return GenerarExcelCompleto(() => { return BusquedasBLL.GetExcelBusquedas(q); }, frmBus, 25);
        }
        public JsonResult LlenarJSONGrilla(Models.Q.QBusquedas q)
        {
            IList<ControlBusqueda> lista = new List<ControlBusqueda>();
            try
            {
                lista = BusquedasBLL.GetBusquedas(q);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmBus, "Error Al Realizar La Operación. Vuelva A Intentar.");
            }

            JsonResult json = Json(new { total = lista }, JsonRequestBehavior.AllowGet);
            // Raises the serializer's length limit so large result sets are not rejected.
            json.MaxJsonLength = int.MaxValue;

            return json;
        }
        public ActionResult Busqueda()
        {
            return PartialView("BusquedaPnl");
        }
    }
}
