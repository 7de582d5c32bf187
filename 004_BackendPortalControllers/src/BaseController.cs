/*
 * Shared base for the portal's MVC controllers: it queues user alerts in TempData, reads the
 * logged-in session, saves uploads and resized image copies to disk, builds PDF and Excel exports,
 * and renders dropdown partials. Alerts from several calls collect in one TempData list, so they
 * can be shown after a redirect. Excel export takes two requests: GenerarExcelCompleto builds the
 * workbook and parks its bytes in TempData under a fresh GUID token, then the client calls
 * ExportarExcelCompleto with that token to download and consume it. Uploads run SubirArchivo, then
 * ProcesarArchivo, then GuardarArchivo. Errors along that path are logged and returned as an empty
 * string or false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Mvc;
using BackendPortal.BLL;
using BackendPortal.Common;
using BackendPortal.Models;
using BackendPortal.Models.VM;
using ImageProcessor;
using ImageProcessor.Imaging.Formats;
using ImageProcessor.Plugins.WebP.Imaging.Formats;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace BackendPortal.Controllers
{
    public class BaseController : Controller
    {
        /// <summary>
        /// These names also serve as alert keys, and ObtenerSesion uses frmLogin and frmHome as the
        /// action and controller of the login redirect (Home/Login).
        /// </summary>
        public const string frmHome = "Home";
        public const string frmModal = "Modal";
        public const string frmCombo = "Combo";
        public const string frmLogin = "Login";
        public const string strKey = "portalweb";
        public const string strAlta = "ALTA";
        public const string strEdicion = "EDICION";

        #region [ ALERTAS ]

        public void Success(string keyName, string msg)
        {
            AddAlert(Enums.AlertStyles.Success, keyName, msg);
        }
        public void Information(string keyName, string message)
        {
            AddAlert(Enums.AlertStyles.Information, keyName, message);
        }
        public void Warning(string keyName, string message)
        {
            AddAlert(Enums.AlertStyles.Warning, keyName, message);
        }
        public void Danger(string keyName, string msg)
        {
            AddAlert(Enums.AlertStyles.Error, keyName, msg);
        }
        /// <summary>
        /// Reads the list stored under Alert.TempDataKey, or starts a new one, appends the alert
        /// and writes the list back. Alerts from several calls in one request therefore pile up in
        /// call order.
        /// </summary>
        private void AddAlert(string alertStyle, string keyName, string message)
        {
            List<Alert> alerts = TempData.ContainsKey(Alert.TempDataKey) ? (List<Alert>)TempData[Alert.TempDataKey] : new List<Alert>();
            alerts.Add(new Alert
            {
                AlertStyle = alertStyle,
                KeyName = keyName,
                Message = message
            });
            TempData[Alert.TempDataKey] = alerts;
        }

        /// <summary>
        /// Only the list of keys is passed to the _Alerts partial view; the alerts themselves stay
        /// in TempData.
        /// </summary>
        public ActionResult CargarAlertas(List<string> keyName)
        {
            return PartialView("_Alerts", keyName);
        }

        #endregion

        #region [ SESION ]

        public Sesion ObtenerSesion()
        {
            // The entry is written by HomeController.Ingresar. When it is missing, a login alert
            // is queued and Redirect is called with endResponse true, which ends the request
            // before the cast below runs.
            if (Session["Sesion"] == null)
            {
                Danger(BaseController.frmLogin, "Su sesión expiró. Ingrese nuevamente.");
                Response.Redirect(Url.Action(BaseController.frmLogin, BaseController.frmHome), true);
            }
            return (Sesion)Session["Sesion"];
        }

        #endregion

        #region [ ARCHIVOS IMAGEN ]

        /// <summary>
        /// Returns the stored file name, such as Novedad_7.jpg, or an empty string when naming,
        /// creating the folder or saving fails.
        /// </summary>
        public string SubirArchivo(HttpPostedFileBase linkUpload, int id, string formato, string ruta)
        {
            string archivoGuardado = "";
            var fileData = new FileData() { LinkUpload = linkUpload, Id = id, Formato = formato, Ruta = ruta };
            archivoGuardado = ProcesarArchivo(fileData);

            return string.IsNullOrEmpty(archivoGuardado) ? "" : archivoGuardado;
        }

        public bool SubirImagenMiniatura(HttpPostedFileBase miniatura, string nombre, string ruta)
        {
            // The suffix goes before the first dot, so foto.png becomes foto_mini.png but a.b.png
            // becomes a_mini.b.png. A name with no dot makes Insert throw, because IndexOf returns
            // -1.
            nombre = nombre.Insert(nombre.IndexOf('.'), "_mini");

            return GuardarArchivo(miniatura, Path.Combine(ruta, nombre));
        }

        /// <summary>
        /// Only a 200 status counts as existing. HttpWebRequest throws for 4xx and 5xx responses
        /// and for network errors, and the catch turns each of those into false.
        /// </summary>
        public static bool ExisteUrl(string url)
        {
            bool result = false;
            HttpWebResponse webResponse = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                webResponse = (HttpWebResponse)request.GetResponse();
                if (webResponse.StatusCode == HttpStatusCode.OK)
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                // Closing the response releases the underlying connection, whether the check
                // passed or not.
                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Writes two copies of inputRuta at the same size: one at outputRuta as JPEG or PNG at
        /// quality 90, and a WebP at quality 80 beside it with the extension swapped. For example,
        /// output Novedad_7_640.jpg also produces Novedad_7_640.webp. Any exception is logged and
        /// gives false; if the WebP step fails, the first file is already written.
        /// </summary>
        public bool ProcesarArchivoRedimension(RedimensionData settings)
        {
            try
            {
                var width = settings.width;
                var height = settings.height;
                var size = new System.Drawing.Size(width, height);
                ISupportedImageFormat format;
                // The comparison is exact and case-sensitive, so only ".jpg" selects JPEG; ".JPG",
                // ".jpeg" and any other extension produce PNG.
                if (Path.GetExtension(settings.outputRuta) == ".jpg")
                {
                    format = new JpegFormat();
                }
                else
                {
                    format = new PngFormat();
                }

                // FileMode.Create overwrites an existing file at the output path.
                using (var output = new FileStream(settings.outputRuta, FileMode.Create))
                {
                    using (var imageFactory = new ImageFactory())
                    {
                        using (var image = System.IO.File.OpenRead(settings.inputRuta))
                        {
                            imageFactory.Load(image).Resize(size).Format(format).Quality(90).Save(output);
                        }
                    }
                }


                format = new WebPFormat();

                using (var output = new FileStream(Path.ChangeExtension(settings.outputRuta, ".webp"), FileMode.Create))
                {
                    using (var imageFactory = new ImageFactory())
                    {
                        using (var image = System.IO.File.OpenRead(settings.inputRuta))
                        {
                            imageFactory.Load(image).Resize(size).Format(format).Quality(80).Save(output);
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);

                return false;
            }
        }
        /// <summary>
        /// Builds the stored name from the Formato pattern by replacing [id] and [formato]. For
        /// example, pattern Novedad_[id].[formato] with Id 7 and upload Foto.JPG gives
        /// Novedad_7.jpg. It creates Ruta if needed, then saves the file. Any failure is logged and
        /// returns an empty string, which callers treat as an error.
        /// </summary>
        private string ProcesarArchivo(FileData fileData)
        {
            string linkArchivo = "";
            try
            {
                // Keeps only the name part when the browser sends a full client path.
                var nombreArchivo = Path.GetFileName(fileData.LinkUpload.FileName);
                // The extension is lower-cased. With no dot in the name, LastIndexOf gives -1, so
                // the whole name becomes the extension.
                var extension = nombreArchivo.Substring(nombreArchivo.LastIndexOf('.') + 1).ToLowerInvariant();
                linkArchivo = fileData.Formato.Replace("[id]", fileData.Id.ToString());
                linkArchivo = linkArchivo.Replace("[formato]", extension);

                if (!Directory.Exists(fileData.Ruta))
                    Directory.CreateDirectory(fileData.Ruta);

                var path = Path.Combine(fileData.Ruta, linkArchivo);

                if (!GuardarArchivo(fileData.LinkUpload, path))
                    linkArchivo = ""; //Error al guardar el archivo.
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                linkArchivo = "";
            }

            return linkArchivo;
        }
        /// <summary>
        /// Returns false instead of throwing, so each caller can choose its own user message.
        /// </summary>
        private bool GuardarArchivo(HttpPostedFileBase archivo, string path)
        {
            try
            {
                archivo.SaveAs(path);
                return true;
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                return false;
            }
        }

        #endregion

        #region [ Exportar Archivos ]

        public void GenerarPDFByHTML(PdfGeneratorSettings pdfGeneratorData)
        {
            var pageSize = pdfGeneratorData.PDFTamanoPagina;

            var orientation = pdfGeneratorData.PDFOrientacion;

            var converter = new SelectPdf.HtmlToPdf();

            converter.Options.PdfPageSize = pageSize;
            converter.Options.PdfPageOrientation = orientation;

            // Conversion runs outside the try, so its exceptions reach the caller. The finally
            // closes the document even when Save throws.
            SelectPdf.PdfDocument doc = converter.ConvertHtmlString(pdfGeneratorData.HtmlString);

            try
            {
                doc.Save(pdfGeneratorData.RutaArchivo);
            }
            finally
            {
                doc.Close();
            }
        }

        /// <summary>
        /// This is the second half of the Excel export, and the token comes from
        /// GenerarExcelCompleto. The entry is removed once read, so each token downloads once. An
        /// unknown or already used token returns null, which MVC turns into an empty response.
        /// </summary>
        [HttpGet]
        public FileContentResult ExportarExcelCompleto(string token)
        {
            try
            {
                if (TempData[token] != null)
                {
                    byte[] contenido = TempData[token] as byte[];
                    TempData.Remove(token);
                    return File(contenido, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Exportación Completa.xlsx");
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
            }

            return null;
        }

        /// <summary>
        /// Row 1 holds the column names on a light-blue fill, and data starts at row 2 because
        /// EPPlus cells are 1-based: DataTable cell [0][0] lands at [2,1]. A DefaultColWidth of 0
        /// keeps the library default. Returns null for a null table or on error, and the caller
        /// disposes the package.
        /// </summary>
        private ExcelPackage GetExcelByDataTable(DataTable dataTable, string frmId, double DefaultColWidth = 0)
        {
            if (dataTable != null)
            {
                try
                {
                    var package = new ExcelPackage();
                    var worksheet = package.Workbook.Worksheets.Add("Exportación Completa");

                    for (int col = 0; col < dataTable.Columns.Count; col++)
                    {
                        worksheet.Cells[1, col + 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        worksheet.Cells[1, col + 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightSkyBlue);
                        worksheet.Cells[1, col + 1].Value = dataTable.Columns[col].ColumnName;
                    }

                    if (DefaultColWidth != 0)
                    {
                        worksheet.DefaultColWidth = DefaultColWidth;
                    }

                    for (int row = 0; row < dataTable.Rows.Count; row++)
                    {
                        for (int col = 0; col < dataTable.Columns.Count; col++)
                        {
                            worksheet.Cells[row + 2, col + 1].Value = dataTable.Rows[row][col];
                        }
                    }

                    return package;
                }
                catch (Exception e)
                {
                    Tools.GrabarErrorLog(e);
                    Response.StatusCode = 404;
                    Danger(frmId, "Error al crear el excel completo.");
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the query delegate, converts the table and stores the xlsx bytes in TempData under
        /// a new GUID, which is returned as the token for ExportarExcelCompleto. The bytes are
        /// taken before the using blocks dispose the package and the table. A null workbook or an
        /// exception yields success false, with an alert queued under frmId.
        /// </summary>
        public JsonResult GenerarExcelCompleto(Func<DataTable> dataTableConsulta, string frmId = "", double DefaultColWidth = 0)
        {
            try
            {
                using (DataTable dataTable = dataTableConsulta())
                {
                    using (ExcelPackage package = GetExcelByDataTable(dataTable, frmId, DefaultColWidth))
                    {
                        if (package != null)
                        {
                            string token = Guid.NewGuid().ToString();
                            TempData[token] = package.GetAsByteArray();
                            return Json(new { success = true, token = token });
                        }

                        Danger(frmId, "El excel generado a partir de la consulta fue nulo.");
                    }
                }
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Response.StatusCode = 404;
                Danger(frmId, "Error fatal al generar el excel completo.");
            }

            return Json(new { success = false });
        }

        #endregion

        #region [ COMBOS ]

        /// <summary>
        /// The loader delegate runs immediately and outside any try, so its exceptions reach the
        /// caller. The identifier and placeholder go to the dropdown view model unchanged.
        /// </summary>
        public ActionResult LlenarBasicSCombo(string identif, string placeholder, Func<IList<BasicS>> funcionQueCargaOpciones)
        {
            var vm = new BasicSVM();
            vm.iLista = funcionQueCargaOpciones();
            vm.nombre = identif;
            vm.placeholder = placeholder;

            return PartialView("DDLBasicSCombo", vm);
        }

        /// <summary>
        /// Same flow as LlenarBasicSCombo, for Basic items and the DDLBasicCombo partial.
        /// </summary>
        public ActionResult LlenarBasicCombo(string identif, string placeholder, Func<IList<Basic>> funcionQueCargaOpciones)
        {
            var vm = new BasicVM();
            vm.iLista = funcionQueCargaOpciones();
            vm.nombre = identif;
            vm.placeholder = placeholder;

            return PartialView("DDLBasicCombo", vm);
        }

        #endregion
    }
}
