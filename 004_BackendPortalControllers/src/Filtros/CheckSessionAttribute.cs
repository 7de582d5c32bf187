using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    /// <summary>
    /// Sin sesión activa, envía al Login (como BaseController.ObtenerSesion).
    /// </summary>
    public class CheckSessionAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["Sesion"] == null)
            {
                filterContext.Result = new RedirectResult("/" + BaseController.frmHome + "/" + BaseController.frmLogin);
            }
        }
    }
}
