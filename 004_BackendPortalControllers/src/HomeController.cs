/*
 * Login flow: Login renders the form, and Ingresar checks the credentials through GeneralBLL. On a
 * match, Ingresar stores a Sesion in the "Sesion" entry that BaseController.ObtenerSesion reads,
 * and Index shows the home page.
 */
using BackendPortal.Models;
using BackendPortal.Models.VM;
using System;
using System.Web;
using System.Web.Mvc;
using BackendPortal.BLL;

namespace BackendPortal.Controllers
{
    public class HomeController : BaseController
    {
        public ActionResult Login()
        {
            var vm = new LogInVM();
            vm.titulo = frmLogin;

            return View("../Home/Login", vm);
        }
        [NoDirectAccess]
        public ActionResult Index()
        {
            return View("../Home/Index");
        }
        public JsonResult Ingresar(Credenciales credenciales)
        {

            if (ModelState.IsValid)
            {
                try
                {
                    bool resultado = GeneralBLL.CredencialesValidas(credenciales.Usuario, credenciales.Contrasena);
                    if (resultado)
                    {
                        // This is the same key ObtenerSesion checks; without it every
                        // session-reading action redirects back to login.
                        System.Web.HttpContext.Current.Session["Sesion"] = new Sesion() { UserID = credenciales.Usuario };
                    }

                    // success true only means the check ran; resultado says whether the
                    // credentials matched, so the client must test both.
                    return Json(new { success = true, resultado = resultado });
                }
                catch (Exception e)
                {
                    Tools.GrabarErrorLog(e);
                    Response.StatusCode = 404;
                    Danger(frmLogin, "Error al validar las credenciales.");
                }
            }
            else
            {
                Danger(frmLogin, "Error en los datos del formulario.");
            }

            // Reached on invalid form data or after an exception; the queued alert tells which.
            return Json(new { success = false });
        }
    }
}
