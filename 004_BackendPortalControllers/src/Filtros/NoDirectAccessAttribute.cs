using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    /// <summary>
    /// Una página pedida escribiendo la dirección (sin página de origen) va al Login.
    /// </summary>
    public class NoDirectAccessAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Request.UrlReferrer == null)
            {
                filterContext.Result = new RedirectResult("/" + BaseController.frmHome + "/" + BaseController.frmLogin);
            }
        }
    }
}
