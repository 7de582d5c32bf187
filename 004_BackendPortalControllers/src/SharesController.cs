/*
 * Backs the shares screen with a base view, a search partial, a JSON grid from SharesBLL filtered
 * by QShares, an Excel export and a POST delete guarded by CheckSession. Grid and delete failures
 * are logged, mark the response 404 and call Danger under frmShare. The grid still returns its
 * empty list in that case.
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
    public class SharesController : BaseController
    {
        private const string frmShare = "Shares";

        /// <summary>
        /// Pantalla Base
        /// </summary>
        /// <returns></returns>
        [NoDirectAccess]
        public ActionResult Shares()
        {
            return View();
        }

        /// <summary>
        /// Partial View Busqueda Simple
        /// </summary>
        /// <returns></returns>
        public ActionResult Busqueda()
        {
            return PartialView("Busqueda");
        }

        /// <summary>
        /// Obtiene JSON Para Grilla
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        public JsonResult LlenarJSONGrilla(QShares q)
        {
            // Kept empty on failure, so the response is data: [] with draw fixed at 0.
            IList<SharesGrillaDTO> lista = new List<SharesGrillaDTO>();

            try
            {
                lista = BackendPortal.BLL.SharesBLL.GetSharesGrilla(q);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmShare, "Error Al Cargar La Grilla.");
            }

            JsonResult j = Json(new { draw = 0, data = lista }, JsonRequestBehavior.AllowGet);
            j.MaxJsonLength = int.MaxValue;

            return j;
        }

        public JsonResult GetExcelShares(QShares q)
        {
            // The BLL call is wrapped in a lambda that GenerarExcelCompleto invokes, and 23 is
            // passed through as given.
            return GenerarExcelCompleto(() =>
            {
                return BackendPortal.BLL.SharesBLL.GetExcelShares(q);
            },
            frmShare, 23);
        }

        [CheckSession]
        [HttpPost]
        public JsonResult DeleteById(int id)
        {
            try
            {
                // Success needs at least one affected row; a count of zero skips any message and
                // falls through to delete = false without touching the status code.
                if (SharesBLL.DeleteById(id) > 0)
                {
                    Success(frmShare, "¡Registro Eliminado Con Éxito!");
                    return Json(new { delete = true });
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmShare, "Error Al Eliminar Registro. Vuelva A Intentar.");
            }

            return Json(new { delete = false });
        }
    }
}
