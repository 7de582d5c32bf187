/*
 * Static helpers for the controllers: log4net logging, building slugs and plain text from strings,
 * encrypting a text into a URL-safe token, sending mail from the configured smtp settings, and a
 * bulk Excel reader. The reader maps worksheet columns to properties by their Excel attribute
 * Order and converts each cell through ConvertirCelda. It reports bad cells by appending to the
 * static TempMenssage, and checks that same buffer to decide whether to return any rows.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using BackendPortal.Models.CustomAttributes;
using BackendPortal.Models.Q;
using log4net;
using OfficeOpenXml;

namespace BackendPortal.Controllers
{
    public static class Tools
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Tools));

        /// <summary>
        /// Mensajes de la última lectura de Excel (importación masiva).
        /// </summary>
        public static StringBuilder TempMenssage = new StringBuilder();

        #region [ LOG ]

        public static void GrabarErrorLog(Exception e)
        {
            // Passing the exception as well lets log4net record its stack trace, not just the
            // message.
            log.Error(e.Message, e);
        }

        public static void GrabarInfoLog(string mensaje)
        {
            log.Info(mensaje);
        }

        #endregion

        #region [ TEXTOS ]

        /// <summary>
        /// Example: "Año Nuevo!" lowercases, FormD splits ñ into n plus a combining tilde that the
        /// loop drops, the regex turns the space and the "!" into dashes giving "ano-nuevo-", and
        /// Trim leaves "ano-nuevo".
        /// </summary>
        public static string GenerarSlug(string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return "";

            var sb = new StringBuilder();
            foreach (char c in texto.ToLowerInvariant().Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            }

            return Regex.Replace(sb.ToString(), "[^a-z0-9]+", "-").Trim('-');
        }

        public static string GenerarStringByHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;

            // Tags become spaces before entities are decoded, so an encoded &lt; is not taken as a
            // tag; "<p>A&amp;B</p><p>C</p>" ends as "A&B C".
            string texto = Regex.Replace(html, "<[^>]+>", " ");
            return Regex.Replace(HttpUtility.HtmlDecode(texto), @"\s+", " ").Trim();
        }

        public static string Encrypt(string texto, string clave)
        {
            using (var md5 = MD5.Create())
            using (var tdes = TripleDES.Create())
            {
                // The key is the 16-byte MD5 hash of the key text, a length TripleDES accepts.
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(clave));
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                byte[] datos = Encoding.UTF8.GetBytes(texto);
                byte[] cifrado = tdes.CreateEncryptor().TransformFinalBlock(datos, 0, datos.Length);
                // Base64 can contain +, / and =, so the result is URL-encoded to travel in a query
                // string.
                return HttpUtility.UrlEncode(Convert.ToBase64String(cifrado));
            }
        }

        #endregion

        #region [ MAIL ]

        public static void SendMail(QEmail mail)
        {
            using (var mensaje = new MailMessage())
            using (var smtp = new SmtpClient())
            {
                // Mono's SmtpClient does not take the delivery method from <mailSettings>: set it from the section.
                var cfg = (System.Net.Configuration.SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                smtp.DeliveryMethod = cfg.DeliveryMethod;
                smtp.PickupDirectoryLocation = cfg.SpecifiedPickupDirectory.PickupDirectoryLocation;
                mensaje.From = new MailAddress(cfg.From);
                // The recipient is the MAIL_DESTINATARIO app setting, while the sender comes from
                // the smtp section.
                mensaje.To.Add(ConfigurationManager.AppSettings["MAIL_DESTINATARIO"]);
                mensaje.Subject = mail.Subject;
                mensaje.Body = mail.Contenido;
                mensaje.IsBodyHtml = true;
                smtp.Send(mensaje);
            }
        }

        #endregion

        #region [ EXCEL ]

        /// <summary>
        /// Lee la primera hoja (fila 1 = títulos) ubicando cada columna según el [Excel(Order)] de T.
        /// Si alguna fila no se puede leer, deja los errores en TempMenssage y no agrega ninguna.
        /// </summary>
        public static IList<T> GenericExtraerDatosExcelMasivo<T>(HttpPostedFileBase excel, IList<T> list) where T : class, new()
        {
            // Only writable properties carrying an Excel attribute take part, and each Order is
            // used as the 1-based column index.
            var columnas = typeof(T).GetProperties()
                .Select(p => new { Prop = p, Attr = p.GetCustomAttribute<ExcelAttribute>() })
                .Where(x => x.Attr != null && x.Prop.CanWrite).ToList();
            var leidos = new List<T>();

            using (var package = new ExcelPackage(excel.InputStream))
            {
                var hoja = package.Workbook.Worksheets.FirstOrDefault();
                // With no sheet or an empty sheet, filas is 0 and the loop does not run.
                int filas = hoja?.Dimension?.End.Row ?? 0;
                for (int fila = 2; fila <= filas; fila++)
                {
                    // A row whose mapped cells are all blank is skipped rather than read as an
                    // object of defaults.
                    if (columnas.All(c => string.IsNullOrWhiteSpace(hoja.Cells[fila, c.Attr.Order].Text)))
                        continue;

                    var obj = new T();
                    foreach (var c in columnas)
                    {
                        var celda = hoja.Cells[fila, c.Attr.Order];
                        try
                        {
                            c.Prop.SetValue(obj, ConvertirCelda(celda.Value, celda.Text, c.Prop.PropertyType));
                        }
                        catch (Exception)
                        {
                            // A bad cell leaves its property at the default and reading goes on,
                            // so one pass reports every bad cell.
                            TempMenssage.Append("Fila " + fila + ", columna " + c.Attr.Order + " (" + c.Prop.Name + "): valor no válido '" + celda.Text + "'.<br/>");
                        }
                    }
                    leidos.Add(obj);
                }
            }

            // TempMenssage is only appended to here, so text already in it before the call also
            // makes the result empty.
            if (TempMenssage.Length > 0)
                return new List<T>();

            foreach (var obj in leidos)
                list.Add(obj);

            return list;
        }

        private static object ConvertirCelda(object valor, string texto, Type tipo)
        {
            Type destino = Nullable.GetUnderlyingType(tipo) ?? tipo;
            // For a blank cell, a non-nullable value type gets its default (0, false), while a
            // nullable or reference type gets null.
            if (valor == null || string.IsNullOrWhiteSpace(texto))
                return tipo == destino && destino.IsValueType ? Activator.CreateInstance(destino) : null;
            if (destino == typeof(string))
                return valor is DateTime ? ((DateTime)valor).ToString("yyyy-MM-dd") : texto.Trim();
            if (destino == typeof(DateTime))
                return valor is DateTime ? valor : valor is double ? DateTime.FromOADate((double)valor) : DateTime.Parse(texto);
            if (destino == typeof(bool))
                return texto.Trim() == "1" || texto.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || texto.Trim().Equals("si", StringComparison.OrdinalIgnoreCase)
                    ? true : texto.Trim() == "0" || texto.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) || texto.Trim().Equals("no", StringComparison.OrdinalIgnoreCase)
                    ? false : throw new FormatException(texto);
            // Numeric cells pass their double and other cells their trimmed text, converted with
            // the invariant culture; text "12" for an int gives 12.
            return Convert.ChangeType(valor is double ? valor : texto.Trim(), destino, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
