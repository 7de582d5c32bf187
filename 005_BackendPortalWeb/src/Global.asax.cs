/*
 * Sets the MVC application up once at start: log4net reads its settings, controllers resolve from
 * BackendPortal.Controllers, FormSinValidarFactory replaces both standard form value providers,
 * and the default route opens Home/Login.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace BackendPortal
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            ControllerBuilder.Current.DefaultNamespaces.Add("BackendPortal.Controllers");
            // Single() throws at start-up if either factory is missing or registered twice. Index
            // 0 makes the new factory the first one consulted.
            ValueProviderFactories.Factories.Remove(ValueProviderFactories.Factories.OfType<FormValueProviderFactory>().Single());
            ValueProviderFactories.Factories.Remove(ValueProviderFactories.Factories.OfType<JQueryFormValueProviderFactory>().Single());
            ValueProviderFactories.Factories.Insert(0, new FormSinValidarFactory());
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Login", id = UrlParameter.Optional });
        }
    }
}
