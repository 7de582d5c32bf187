/*
 * A minimal browser for the tests. One HttpClient with its own cookie container keeps the session
 * after login, every POST goes out as multipart form data with the home page as Referer, and Json,
 * Filas and Alertas parse the responses the test classes assert on. The assembly attribute turns
 * off parallel test runs, so tests that share the server and its database run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Script.Serialization;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BackendPortal.Tests
{
    /// <summary>
    /// Navegador mínimo contra la aplicación servida por start.sh: cookies de sesión y página de origen.
    /// </summary>
    public class Cliente
    {
        /// <summary>
        /// BACKEND_URL overrides the local default.
        /// </summary>
        public static readonly string Base = Environment.GetEnvironmentVariable("BACKEND_URL") ?? "http://127.0.0.1:8080";
        private readonly HttpClient http;

        /// <summary>
        /// Unless ingresar is false, logs in during construction and throws if resultado is not
        /// true, so each test starts authenticated.
        /// </summary>
        public Cliente(bool ingresar = true)
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Base) };
            if (ingresar)
                Assert(Json("/Home/Ingresar", ("Usuario", "admin"), ("Contrasena", "admin123"))["resultado"]);
        }

        /// <summary>
        /// Throws InvalidOperationException rather than an xUnit failure; any value but a boolean
        /// true, null included, fails.
        /// </summary>
        private static void Assert(object ok)
        {
            if (!(ok is bool && (bool)ok)) throw new InvalidOperationException("No se pudo ingresar.");
        }

        public HttpResponseMessage Post(string url, params (string, object)[] campos)
        {
            var form = new MultipartFormDataContent();
            // Values other than files are sent as invariant-culture text, so numbers use no local
            // decimal separator; null becomes an empty string.
            foreach (var (k, v) in campos)
            {
                // Byte arrays become file parts named after the key's last segment plus .png, so
                // articulo.PictureUpload becomes PictureUpload.png. A key without a dot gets key +
                // ".xlsx", and a (name, bytes) tuple sets the file name explicitly.
                if (v is byte[] bytes)
                    form.Add(new ByteArrayContent(bytes), k, k.Contains(".") ? k.Substring(k.LastIndexOf('.') + 1) + ".png" : k + ".xlsx");
                else if (v is ValueTuple<string, byte[]> archivo)
                    form.Add(new ByteArrayContent(archivo.Item2), k, archivo.Item1);
                else
                    form.Add(new StringContent(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) ?? "", Encoding.UTF8), k);
            }
            var req = new HttpRequestMessage(HttpMethod.Post, url) { Content = form };
            req.Headers.Referrer = new Uri(Base + "/Home/Index");
            return http.SendAsync(req).Result;
        }

        public string Html(string url, params (string, object)[] campos)
        {
            return Post(url, campos).Content.ReadAsStringAsync().Result;
        }

        public Dictionary<string, object> Json(string url, params (string, object)[] campos)
        {
            // MaxJsonLength is raised so large grid and export responses are not rejected by the
            // serializer's default limit.
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<Dictionary<string, object>>(Html(url, campos));
        }

        /// <summary>Filas de una grilla ({data:[...]} u otra clave con la lista).</summary>
        public List<Dictionary<string, object>> Filas(string url, params (string, object)[] campos)
        {
            // Takes the first array value in the response, whatever its key; First throws when the
            // response has no list.
            var lista = Json(url, campos).Values.OfType<System.Collections.ArrayList>().First();
            return lista.Cast<Dictionary<string, object>>().ToList();
        }

        public string Alertas(params string[] claves)
        {
            // Each key is sent as a repeated keyName field, and the HTML is entity-decoded so
            // tests can match plain text with accents.
            return System.Net.WebUtility.HtmlDecode(Html("/Home/CargarAlertas", claves.Select(c => ("keyName", (object)c)).ToArray()));
        }

        public HttpResponseMessage Get(string url, bool conOrigen = true)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, url);
            if (conOrigen) req.Headers.Referrer = new Uri(Base + "/Home/Index");
            return http.SendAsync(req).Result;
        }

        /// <summary>Cadena de conexión de las pruebas (ver ConnectionFunctions: bajo Mono, System.Web cambia la configuración).</summary>
        public static string CadenaConexion => (System.Configuration.ConfigurationManager.ConnectionStrings["BackendPortal"]
            ?? System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings["BackendPortal"]).ConnectionString;

        /// <summary>
        /// Appends the first eight hex digits of a new GUID, for example "bus" + "1a2b3c4d", so a
        /// search by that text alone finds a test's records.
        /// </summary>
        public static string Unico(string prefijo)
        {
            return prefijo + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
