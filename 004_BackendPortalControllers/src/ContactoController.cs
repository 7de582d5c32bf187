/*
 * Contact screen: it renders the search view, returns the contact grid as JSON and starts the
 * Excel export of the same search through GenerarExcelCompleto. A failing query is logged, marked
 * 404 with an alert, and the grid receives an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.Q;
using BackendPortal.Models.VM;

namespace BackendPortal.Controllers
{
    public class ContactoController : BaseController
    {
        private const string frmContacto = "Contacto";

        [NoDirectAccess]
        public ActionResult Contacto()
        {
            var vm = new BusquedaContactoVM();

            return View(frmContacto, vm);
        }

        public JsonResult LlenarJSONGrillaContacto(QBusquedaContacto busqueda)
        {
            IList<ModuloContacto> lista = new List<ModuloContacto>();

            try
            {
                lista = ContactoBLL.GetContactos(busqueda);
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmContacto, "Error al obtener los contactos.");
            }

            // ToArray sends a plain JSON array. The length limit is lifted on the next line so
            // long contact lists still serialize.
            JsonResult json = Json(new { total = lista.ToArray() }, JsonRequestBehavior.AllowGet);
            json.MaxJsonLength = int.MaxValue;

            return json;
        }
        public JsonResult GenerarExcelCompletoContactos(QBusquedaContacto busqueda)
        {
            // No column width is passed, so the sheet keeps the library's default width.
            return GenerarExcelCompleto(() => { return ContactoBLL.GetDataTableCompletoByContactos(busqueda); }, frmContacto);
        }
    }
}
