using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal
{
    /// <summary>
    /// Bajo Mono la colección "sin validar" que MVC lee para las propiedades [AllowHtml] es la misma colección
    /// que valida cada valor al leerlo; esta fábrica reemplaza a FormValueProviderFactory y le entrega la
    /// colección que esa envuelve. Los demás campos se siguen leyendo del formulario validado.
    /// </summary>
    public class FormSinValidarFactory : ValueProviderFactory
    {
        private static readonly PropertyInfo formSinValidar = typeof(HttpRequest).GetProperty("FormUnvalidated", BindingFlags.Instance | BindingFlags.NonPublic);

        public override IValueProvider GetValueProvider(ControllerContext controllerContext)
        {
            object form = formSinValidar.GetValue(HttpContext.Current.Request);
            FieldInfo envuelta = form.GetType().GetField("wrapped", BindingFlags.Instance | BindingFlags.NonPublic);
            var sinValidar = (NameValueCollection)(envuelta != null ? envuelta.GetValue(form) : form);
            return new NameValueCollectionValueProvider(controllerContext.HttpContext.Request.Form, sinValidar, CultureInfo.CurrentCulture);
        }
    }
}
