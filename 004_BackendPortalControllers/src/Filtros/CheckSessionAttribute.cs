using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    /// <summary>
    /// Sin sesión activa, envía al Login con el aviso de sesión expirada (como BaseController.ObtenerSesion).
    /// </summary>
    public class CheckSessionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["Sesion"] == null)
            {
                ((BaseController)filterContext.Controller).Danger(BaseController.frmLogin, "Su sesión expiró. Ingrese nuevamente.");
                filterContext.Result = new RedirectResult("/" + BaseController.frmHome + "/" + BaseController.frmLogin);
            }
        }
    }
}
