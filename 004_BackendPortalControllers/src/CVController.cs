/*
 * Serves the CV screen: a filterable grid of CVs, a modal to create or edit a CV's personal data,
 * sub-modals for its experience, education and interview records, and exports of CVs to PDF, a
 * daily zip of PDFs, and an Excel workbook. Every data access goes through the static CVBLL
 * methods; the controller normalises dates to yyyy-MM-dd, stamps the session user as creator or
 * editor, and reports outcomes as JSON flags plus Success/Danger messages. The bulk exports load
 * four flat lists with the same QBusquedaCV filter and regroup them per CV by cv_id in memory.
 * Each catch block logs through Tools.GrabarErrorLog and sets status 404 before answering.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using OfficeOpenXml;
using SelectPdf;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class CVController : BaseController
    {
        /// <summary>
        /// Column titles and widths for the full Excel export, in column order: entry i becomes
        /// column i + 1. The 23 entries must stay aligned with the hard-coded column numbers 1 to
        /// 23 in GenerarExcelCompletoCSV, so inserting or reordering a header shifts every title
        /// over the wrong data.
        /// </summary>
        private static readonly List<ExcelHeaderSetting> csvHeaders = new List<ExcelHeaderSetting>()
        {
            new ExcelHeaderSetting("Nombre", 15.55),
            new ExcelHeaderSetting("Apellido", 15.55),
            new ExcelHeaderSetting("Fecha de nacimiento", 10),
            new ExcelHeaderSetting("Referencia", 15.55),
            new ExcelHeaderSetting("Pais", 10.27),
            new ExcelHeaderSetting("Tel", 12.55),
            new ExcelHeaderSetting("LinkedIn", 13),
            new ExcelHeaderSetting("Cod Postal", 9.36),
            new ExcelHeaderSetting("Email", 22.09),
            new ExcelHeaderSetting("DNI", 8.45),
            new ExcelHeaderSetting("Idiomas", 22.09),
            new ExcelHeaderSetting("Alta", 10),
            new ExcelHeaderSetting("ED_Instituto", 26.64),
            new ExcelHeaderSetting("ED_Titulo", 15.55),
            new ExcelHeaderSetting("ED_Ingreso", 10),
            new ExcelHeaderSetting("ED_Fin", 10),
            new ExcelHeaderSetting("ED_Comentarios", 22.09),
            new ExcelHeaderSetting("EXP_Empresa", 26.64),
            new ExcelHeaderSetting("EXP_Cargo", 22.09),
            new ExcelHeaderSetting("EXP_Ubicación", 22.09),
            new ExcelHeaderSetting("EXP_Desde", 10),
            new ExcelHeaderSetting("EXP_Hasta", 10),
            new ExcelHeaderSetting("EXP_Descripción", 22.09)
        };
        /// <summary>
        /// Name passed as the view name in CV() and as the target key of grid-level Success/Danger
        /// messages; modal actions use frmModal instead.
        /// </summary>
        private const string frmCV = "CV";

        #region Cuerpo grilla principal
        [NoDirectAccess]
        public ActionResult CV()
        {
            return View(frmCV);
        }

        /// <summary>
        /// Fills the main grid; with no filter set at all it skips the query and returns an empty
        /// CVlist rather than every CV.
        /// </summary>
        public JsonResult LlenarJSONGrillaCV(QBusquedaCV busqueda)
        {
            IList<CVDatosDTO> cvDatos = new List<CVDatosDTO>();

            // A null check only, so an empty-string filter value still counts as set and triggers
            // the query.
            if (busqueda.Apellido != null || busqueda.Dni != null || busqueda.FechaDesde != null || busqueda.FechaHasta != null)
            {
                try
                {
                    // Turns commas and spaces into pipes so a typed list of surnames reaches CVBLL
                    // as one pipe-separated string. For example "Perez, Gomez" becomes "Perez|"
                    // after the first Replace and "Perez||Gomez" after the second, leaving an
                    // empty token between the pipes.
                    if(busqueda.Apellido != null)
                    {
                        busqueda.Apellido = busqueda.Apellido.Replace(',', '|');
                        busqueda.Apellido = busqueda.Apellido.Replace(' ', '|');
                    }

                    if (busqueda.Dni != null)
                    {
                        busqueda.Dni = busqueda.Dni.Replace(',', '|');
                        busqueda.Dni = busqueda.Dni.Replace(' ', '|');
                    }

                    // If this throws, cvDatos keeps the empty list, so the client still receives a
                    // well-formed CVlist alongside the 404 status.
                    cvDatos = CVBLL.GetCVs(busqueda);
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmCV, "Error al obtener los CVs.");
                }
            }

            // AllowGet lets the grid load this through GET, which the JSON result otherwise
            // refuses. Lifting MaxJsonLength to int.MaxValue stops a large CV list from exceeding
            // the serializer's default size limit.
            var jsonResult = Json(new { CVlist = cvDatos.ToArray() }, JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Deletes one CV by id, recording the session user as the editor so the BLL knows who
        /// removed it.
        /// </summary>
        [CheckSession]
        public JsonResult EliminarCV(int idCV)
        {
            try
            {
                Sesion sesion = ObtenerSesion();
                // With no session the method falls through to Result false without any Danger
                // message.
                if (sesion != null)
                {
                    CVDatosDTO CVDato = new CVDatosDTO();
                    CVDato.UsuarioEdicion = sesion.UserID;
                    CVDato.id = idCV;

                    // Success is judged by CVBLL.EliminarCV returning a count above zero; zero,
                    // such as for an id that matched nothing, takes the error branch.
                    if (CVBLL.EliminarCV(CVDato) > 0)
                    {
                        Success(frmCV, "El borrado fue exitoso.");
                        return Json(new { Result = true });
                    }
                    else
                    {
                        Danger(frmCV, "Error al borrar el CV.");
                    }
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error borrando el CV.");
            }

            return Json(new { Result = false });
        }
        #endregion
        #region Exportación
        /// <summary>
        /// Builds one CV's PDF from its data, experience, education and languages, and returns a
        /// link to where it was written under the repository folder.
        /// </summary>
        public JsonResult ExportarPDF(int idCV)
        {
            JsonResult result = new JsonResult();
            // The file is named only by the CV id, so exporting the same CV again targets the same
            // path.
            string nombreArchivo = idCV + ".pdf";
            // The disk path comes from the DIR_REPOSITORIO setting; the link returned below uses
            // DIR_REPOSITORIO_URL with the same PDFs subfolder and file name, so both settings
            // must point at the same place.
            string pdfPath = ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "\\PDFs\\" + nombreArchivo;

            try
            {
                // Four separate BLL reads feed the HTML builder. Any exception here, or later in
                // rendering, lands in the catch, and the client gets Result false.
                CVGeneratorHTMLData pdfData = new CVGeneratorHTMLData()
                {
                    datos = CVBLL.GetCVByID(idCV),
                    experiencia = CVBLL.GetExperienciasByCVID(idCV),
                    educacion = CVBLL.GetEducacionByCVID(idCV),
                    idiomas = CVBLL.GetIdiomasByCVID(idCV)
                };

                var stringBuilder = GenerarHtmlPdf(pdfData);

                // The settings carry the HTML, the target path, A4 size and portrait orientation
                // into GenerarPDFByHTML.
                PdfGeneratorSettings settings = new PdfGeneratorSettings(stringBuilder, pdfPath, PdfPageSize.A4, PdfPageOrientation.Portrait);
                GenerarPDFByHTML(settings);

                result = Json(new { Result = true, downloadLink = ConfigurationManager.AppSettings["DIR_REPOSITORIO_URL"] + "\\PDFs\\" + nombreArchivo });
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener el pdf.");
                result = Json(new { Result = false });
            }

            // Applied to both the success and the failure result, because whichever was assigned
            // is returned from here.
            result.MaxJsonLength = int.MaxValue;
            return result;
        }

        /// <summary>
        /// First step of the bulk PDF export. It writes one PDF per CV matched by the filter, zips
        /// them into a file named for today's date, and returns that zip name for
        /// ExportarComprimidoPDF to download. The three try blocks split the work into fetch,
        /// render and zip, and each stage reports its own error message and returns Result false.
        /// </summary>
        public JsonResult GenerarComprimidoPDF(QBusquedaCV busqueda)
        {
            IList<CVDatosDTO> cvDatos = new List<CVDatosDTO>();
            IList<CVIdiomaDTO> idiomas = new List<CVIdiomaDTO>();
            IList<CVExperienciaDTO> experiencias = new List<CVExperienciaDTO>();
            IList<CVEducacionDTO> educaciones = new List<CVEducacionDTO>();
            List<string> pdfCreados = new List<string>();

            // Shares the PDFs folder with ExportarPDF, so a single-CV export and a bulk export of
            // the same CV write the same {id}.pdf path.
            string pdfDir = ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "\\PDFs\\";

            try
            {
                // The four lists are fetched with the same filter and then joined in memory by
                // cv_id, instead of issuing four queries per CV.
                cvDatos = CVBLL.GetDatosByQBusquedaCV(busqueda);
                idiomas = CVBLL.GetIdiomasByQBusquedaCV(busqueda);
                experiencias = CVBLL.GetExperienciaByQBusquedaCV(busqueda);
                educaciones = CVBLL.GetEducacionByQBusquedaCV(busqueda);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error al recopilar los datos para la exportación.");
                return Json(new { Result = false });
            }

            try
            {
                // One failed PDF aborts the whole batch. Files already rendered in earlier
                // iterations stay on disk and are not added to any zip.
                foreach (CVDatosDTO cvDato in cvDatos)
                {
                    string nombreArchivo = cvDato.id + ".pdf";

                    CVGeneratorHTMLData pdfData = new CVGeneratorHTMLData()
                    {
                        datos = cvDato,
                        educacion = educaciones.Where(e => e.cv_id.Equals(cvDato.id)).ToList(),
                        experiencia = experiencias.Where(e => e.cv_id.Equals(cvDato.id)).ToList(),
                        idiomas = idiomas.Where(i => i.cv_id.Equals(cvDato.id)).ToList()
                    };

                    var stringBuilder = GenerarHtmlPdf(pdfData);
                    PdfGeneratorSettings settings = new PdfGeneratorSettings(stringBuilder, pdfDir + nombreArchivo, PdfPageSize.A4, PdfPageOrientation.Portrait);
                    GenerarPDFByHTML(settings);

                    // Only paths whose render call returned normally are recorded, and only these
                    // go into the zip.
                    pdfCreados.Add(pdfDir + nombreArchivo);
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error en la generación de PDFs.");
                return Json(new { Result = false });
            }

            try
            {
                // The name depends only on the current day, for example PDFs_05-03-2024 style, so
                // two exports on the same day share one zip path. The invariant culture keeps the
                // digits and separators independent of server culture.
                string zipPath = "PDFs_" + DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + ".zip";
                // ZipFile.Open in Create mode fails if the file already exists, so an earlier zip
                // from the same day is removed first. File.Delete does nothing when the file is
                // absent.
                System.IO.File.Delete(pdfDir + zipPath);

                using (ZipArchive archive = ZipFile.Open(pdfDir + zipPath, ZipArchiveMode.Create))
                {
                    foreach (string pdfCreado in pdfCreados)
                    {
                        // The entry name is the part of the path from its last backslash onward,
                        // so entries are flat by CV id with no folder structure. Fastest
                        // compression is chosen because PDFs gain little from more effort.
                        archive.CreateEntryFromFile(pdfCreado, pdfCreado.Substring(pdfCreado.LastIndexOf("\\")), System.IO.Compression.CompressionLevel.Fastest);
                    }

                    // Returns only the bare zip name, not a path; the download action rebuilds the
                    // path from DIR_REPOSITORIO. The archive is flushed when the using block
                    // disposes it on the way out.
                    return Json(new { Result = true, archivo = zipPath });
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error en la creación del archivo comprimido.");
                return Json(new { Result = false });
            }
        }

        /// <summary>
        /// Second step of the bulk PDF export. It streams the zip named by GenerarComprimidoPDF to
        /// the browser and deletes it from disk, so each zip can be downloaded once.
        /// </summary>
        [HttpGet]
        public FileContentResult ExportarComprimidoPDF(string nombreComprimido)
        {
            try
            {
                // Path.GetFileName keeps only the last segment of the supplied name, so the read
                // is always confined to the PDFs folder under DIR_REPOSITORIO.
                string zipPath = ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "\\PDFs\\" + Path.GetFileName(nombreComprimido);
                if (System.IO.File.Exists(zipPath))
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(zipPath);
                    // The bytes are already in memory, so deleting before returning does not
                    // affect the response.
                    System.IO.File.Delete(zipPath);

                    return File(fileBytes, "application/zip", nombreComprimido);
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
            }

            // Reached when the file is missing or reading it failed; the action then returns null,
            // and only the failure path sets status 404.
            return null;
        }

        /// <summary>
        /// Builds the full export workbook in memory with one block of rows per CV, and parks the
        /// bytes in TempData under a fresh GUID. Although named CSV, it produces an Excel package,
        /// not comma-separated text. The JSON reply carries only the GUID as nombreFile.
        /// </summary>
        public JsonResult GenerarExcelCompletoCSV(QBusquedaCV busqueda)
        {
            IList<CVDatosDTO> cvDatos = new List<CVDatosDTO>();
            IList<CVIdiomaDTO> idiomas = new List<CVIdiomaDTO>();
            IList<CVExperienciaDTO> experiencias = new List<CVExperienciaDTO>();
            IList<CVEducacionDTO> educaciones = new List<CVEducacionDTO>();

            try
            {
                cvDatos = CVBLL.GetDatosByQBusquedaCV(busqueda);
                idiomas = CVBLL.GetIdiomasByQBusquedaCV(busqueda);
                experiencias = CVBLL.GetExperienciaByQBusquedaCV(busqueda);
                educaciones = CVBLL.GetEducacionByQBusquedaCV(busqueda);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error al recopilar los datos para la exportación.");
                return Json(new { Result = false });
            }

            try
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {
                    using (ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Exportación Completa"))
                    {
                        // currentRow is where the next CV's block begins. maxLastRow and
                        // currentLastRow are the next free rows of the education columns and the
                        // experience columns, which grow independently within a block.
                        int currentRow = 2;
                        int maxLastRow = 2;
                        int currentLastRow = 2;

                        // Row 1 holds the headers, which is why data starts at row 2. Widths are
                        // Excel column widths in character units.
                        for (int i = 0; i < csvHeaders.Count; i++)
                        {
                            worksheet.Cells[1, i + 1].Value = csvHeaders[i].nombre;
                            worksheet.Column(i + 1).Width = csvHeaders[i].width;
                        }

                        // Layout per CV: personal fields and languages occupy the block's first
                        // row only, and education rows run down columns 13 to 17 while experience
                        // rows run down columns 18 to 23 side by side from that same row.
                        foreach (CVDatosDTO cvDato in cvDatos)
                        {
                            maxLastRow = currentRow;
                            currentLastRow = currentRow;

                            worksheet.Cells[currentRow, 1].Value = cvDato.first_name;
                            worksheet.Cells[currentRow, 2].Value = cvDato.last_name;
                            worksheet.Cells[currentRow, 3].Value = cvDato.birth_date;
                            worksheet.Cells[currentRow, 4].Value = cvDato.reference;
                            worksheet.Cells[currentRow, 5].Value = cvDato.country;
                            worksheet.Cells[currentRow, 6].Value = cvDato.phone;
                            worksheet.Cells[currentRow, 7].Value = cvDato.linkedin;
                            worksheet.Cells[currentRow, 8].Value = cvDato.zip_code;
                            worksheet.Cells[currentRow, 9].Value = cvDato.email;
                            worksheet.Cells[currentRow, 10].Value = cvDato.dni;
                            // All of the CV's language descriptions are joined with "-" into a
                            // single cell, for example "Ingles-Frances"; level is not included
                            // here, unlike in the PDF.
                            worksheet.Cells[currentRow, 11].Value = String.Join("-", idiomas.Where(i => i.cv_id.Equals(cvDato.id)).Select(i => i.LanguageDescripcion));
                            worksheet.Cells[currentRow, 12].Value = cvDato.date;

                            foreach (CVEducacionDTO educacion in educaciones.Where(e => e.cv_id.Equals(cvDato.id)))
                            {
                                worksheet.Cells[maxLastRow, 13].Value = educacion.institute;
                                worksheet.Cells[maxLastRow, 14].Value = educacion.title;
                                worksheet.Cells[maxLastRow, 15].Value = educacion.entry_date;
                                worksheet.Cells[maxLastRow, 16].Value = educacion.end_date;
                                worksheet.Cells[maxLastRow, 17].Value = educacion.comments;

                                maxLastRow++;
                            }

                            foreach (CVExperienciaDTO expe in experiencias.Where(e => e.cv_id.Equals(cvDato.id)))
                            {
                                worksheet.Cells[currentLastRow, 18].Value = expe.company;
                                worksheet.Cells[currentLastRow, 19].Value = expe.charge;
                                worksheet.Cells[currentLastRow, 20].Value = expe.location;
                                worksheet.Cells[currentLastRow, 21].Value = expe.date_from;
                                worksheet.Cells[currentLastRow, 22].Value = expe.date_to;
                                worksheet.Cells[currentLastRow, 23].Value = expe.description;

                                currentLastRow++;
                            }

                            // Both counters unchanged means the CV has no education and no
                            // experience. Jumping two rows leaves one blank row before the next
                            // CV; for example, from row 2 the next CV starts at 4.
                            if (currentRow == maxLastRow && currentRow == currentLastRow)
                            {
                                currentRow = currentRow + 2;
                            }
                            else
                            {
                                // The block ends at whichever column group ran longer, plus one
                                // blank row. For example, starting at row 2 with three education
                                // rows (2 to 4, maxLastRow 5) and one experience row (row 2,
                                // currentLastRow 3), the next CV starts at max(5, 3) + 1 = 6,
                                // leaving row 5 empty.
                                currentRow = Math.Max(maxLastRow, currentLastRow) + 1;
                            }
                        }

                        // A new GUID per export keeps simultaneous exports in the same session
                        // from overwriting each other's TempData entry. The entry remains until a
                        // later request reads it.
                        string handle = Guid.NewGuid().ToString();
                        TempData[handle] = excelPackage.GetAsByteArray();

                        return Json(new { Result = true, nombreFile = handle });

                    }
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error al crear el excel completo.");
            }

            return Json(new { Result = false });
        }

        /// <summary>
        /// Renders one CV as an HTML fragment with inline styles: a header with personal data, then
        /// Experience, Education and Languages sections, each emitted only when it has content.
        /// Every data value passes through HtmlEncode before insertion. The three lists must be
        /// non-null because their Count is read directly, whereas datos may be null and its header
        /// is then left out.
        /// </summary>
        private string GenerarHtmlPdf(CVGeneratorHTMLData cvData)
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("<style>");
            stringBuilder.Append("div { padding: 5px; } ");
            stringBuilder.Append("span { font-size:20px; } ");
            stringBuilder.Append(".grupo { margin-top:40px; margin-bottom:40px; } ");
            stringBuilder.Append(".tituloGrupo { font-size:20px; font-weight:bold} ");
            stringBuilder.Append(".container { padding:100px; } ");
            stringBuilder.Append("</style>");

            stringBuilder.Append("<div class=\"container\">");

            if (cvData.datos != null)
            {
                stringBuilder.Append("<div class=\"grupo\">");
                // Stored dates are cut to their first 10 characters, the yyyy-MM-dd part that the
                // save actions write. A non-null string shorter than 10 characters throws, and the
                // calling export action's catch handles it.
                stringBuilder.Append(String.Format("<div><span>Fecha de carga: {0}</span></div>", HttpUtility.HtmlEncode(cvData.datos.date != null ? cvData.datos.date.Substring(0, 10) : "")));
                stringBuilder.Append("<center>");
                stringBuilder.Append(String.Format("<div><span>{0} {1}</span></div>", HttpUtility.HtmlEncode(cvData.datos.first_name), HttpUtility.HtmlEncode(cvData.datos.last_name)));
                // Age is computed from birth_date at render time, so the same CV yields a
                // different age as time passes.
                stringBuilder.Append(String.Format("<div><span>Edad: {0}, Pais: {1}, Código Postal: {2}, DNI: {3}</span></div>",
                    HttpUtility.HtmlEncode(GetEdadByFechaNacimiento(cvData.datos.birth_date)), HttpUtility.HtmlEncode(cvData.datos.country), HttpUtility.HtmlEncode(cvData.datos.zip_code), HttpUtility.HtmlEncode(cvData.datos.dni)));
                stringBuilder.Append(String.Format("<div><span>Fecha de Nacimiento: {0}</span></div>", HttpUtility.HtmlEncode(cvData.datos.birth_date != null ? cvData.datos.birth_date.Substring(0, 10) : "")));
                stringBuilder.Append(String.Format("<div><span>Teléfono: {0}</span></div>", HttpUtility.HtmlEncode(cvData.datos.phone)));
                stringBuilder.Append(String.Format("<div><span>Email: {0}</span></div>", HttpUtility.HtmlEncode(cvData.datos.email)));
                stringBuilder.Append("</center>");
                stringBuilder.Append("</div>");
            }

            // Each experience prints a line of "from - to - company - location", then the role and
            // the description on their own lines, in the order the list was supplied.
            if (cvData.experiencia.Count > 0)
            {
                stringBuilder.Append("<div class=\"grupo\">");
                stringBuilder.Append("<div><span class=\"tituloGrupo\">Experiencia</span></div>");

                foreach (var experiencia in cvData.experiencia)
                {
                    stringBuilder.Append(String.Format("<div><span>{0} - {1} - {2} - {3}</span></div>",
                        HttpUtility.HtmlEncode(experiencia.date_from != null ? experiencia.date_from.Substring(0, 10) : ""),
                        HttpUtility.HtmlEncode(experiencia.date_to != null ? experiencia.date_to.Substring(0, 10) : ""),
                        HttpUtility.HtmlEncode(experiencia.company), HttpUtility.HtmlEncode(experiencia.location)));

                    stringBuilder.Append(String.Format("<div><span>Cargo: {0}</span></div>", HttpUtility.HtmlEncode(experiencia.charge)));
                    stringBuilder.Append(String.Format("<div><span>{0}</span></div>", HttpUtility.HtmlEncode(experiencia.description)));
                }

                stringBuilder.Append("</div>");
            }

            if (cvData.educacion.Count > 0)
            {
                stringBuilder.Append("<div class=\"grupo\">");
                stringBuilder.Append("<div><span class=\"tituloGrupo\">Educación</label></span></div>");

                foreach (var educacion in cvData.educacion)
                {
                    stringBuilder.Append(String.Format("<div><span>{0} - {1} - {2}</span></div>",
                        HttpUtility.HtmlEncode(educacion.entry_date != null ? educacion.entry_date.Substring(0, 10) : ""),
                        HttpUtility.HtmlEncode(educacion.end_date != null ? educacion.end_date.Substring(0, 10) : ""),
                        HttpUtility.HtmlEncode(educacion.institute)));

                    stringBuilder.Append(String.Format("<div><span>Título: {0}</span></div>", HttpUtility.HtmlEncode(educacion.title)));
                    stringBuilder.Append(String.Format("<div><span>{0}</span></div>", HttpUtility.HtmlEncode(educacion.comments)));
                }

                stringBuilder.Append("</div>");
            }

            // Languages are concatenated into one line as "description (level)" pairs separated by
            // " - ".
            if (cvData.idiomas.Count > 0)
            {
                string idiomasString = "";

                stringBuilder.Append("<div class=\"grupo\">");
                stringBuilder.Append("<div><span class=\"tituloGrupo\">Idiomas</span></div>");
                stringBuilder.Append("<div><span>");

                foreach (var idioma in cvData.idiomas)
                {
                    idiomasString += String.Format("{0} ({1}) - ", HttpUtility.HtmlEncode(idioma.LanguageDescripcion), HttpUtility.HtmlEncode(idioma.level));
                }

                // Drops the last two characters of the trailing " - ". For example, "Ingles (B2) -
                // Frances (A1) - " becomes "Ingles (B2) - Frances (A1) " with one trailing space.
                // The list is non-empty here, so the string is always long enough to cut.
                idiomasString = idiomasString.Substring(0, idiomasString.Length - 2);
                stringBuilder.Append(idiomasString);

                stringBuilder.Append("</span></div>");
                stringBuilder.Append("</div>");
            }

            stringBuilder.Append("</div>");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns age in whole years as text, or an empty string for null or empty input; an
        /// unparsable date throws FormatException.
        /// </summary>
        private string GetEdadByFechaNacimiento(string fechaNacimiento)
        {
            if (string.IsNullOrEmpty(fechaNacimiento))
            {
                return string.Empty;
            }

            // DateTime.Parse uses the server's current culture, so the stored yyyy-MM-dd format is
            // what makes the parse predictable.
            DateTime date = DateTime.Parse(fechaNacimiento);

            // Starts from the year difference, then subtracts one if this year's birthday is still
            // ahead. Someone born in year Y with a birthday later in the year than today gets
            // Now.Year minus Y, minus 1.
            int age = DateTime.Now.Year - date.Year;
            if (date > DateTime.Now.AddYears(-age)) age--;

            return age.ToString();
        }
        #endregion
        #region Modal CV
        /// <summary>
        /// Opens the CV data modal; a null id means a new CV (ALTA) and any id loads that CV for
        /// editing (EDICION).
        /// </summary>
        [NoDirectAccess]
        public ActionResult ModalDatos(int? idCV)
        {
            CVDatosVM CVDatosVM = new CVDatosVM();

            try
            {
                // If loading throws, the view still renders with an empty model whose modo was
                // never set, while status 404 and a Danger message are recorded.
                if (idCV != null)
                {
                    CVDatosVM.datos = CVBLL.GetCVByID((int)idCV);
                    CVDatosVM.modo = "EDICION";
                }
                else
                {
                    CVDatosVM.modo = "ALTA";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCV, "Error al cargar el formulario.");
            }

            return PartialView("ModalDatos", CVDatosVM);
        }

        /// <summary>
        /// Saves the CV modal. modo "ALTA" inserts and returns the new id; any other modo value
        /// updates. Dates are normalised before either path.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarDatos(CVDatosVM CVDatosVM)
        {
            // Invalid model state short-circuits with a generic Danger message and never touches
            // the session or the BLL.
            if (ModelState.IsValid)
            {
                try
                {
                    CVDatosDTO CVDato = CVDatosVM.datos;
                    Sesion sesion = ObtenerSesion();

                    if (sesion != null)
                    {
                        // Rewrites the posted date into yyyy-MM-dd, the shape the PDF rendering
                        // later cuts with Substring(0, 10). Parsing follows the server culture,
                        // and an unparsable value throws into the catch below.
                        if (CVDato.date != null)
                        {
                            CVDato.date = DateTime.Parse(CVDato.date).ToString("yyyy-MM-dd");
                        }

                        if (CVDato.birth_date != null)
                        {
                            CVDato.birth_date = DateTime.Parse(CVDato.birth_date).ToString("yyyy-MM-dd");
                        }

                        if (CVDatosVM.modo == "ALTA")
                        {
                            CVDato.UsuarioAlta = sesion.UserID;
                            // InsertCV returns the new row id; a value of zero or less is treated
                            // as failure. The id is returned to the client so the sub-modals can
                            // be opened against the new CV.
                            int insertID = CVBLL.InsertCV(CVDato);

                            if (insertID > 0)
                            {
                                Success(frmModal, "Alta de CV exitosa.");
                                return Json(new { Result = true, InsertID = insertID });
                            }
                            else
                            {
                                Danger(frmModal, "Error en el alta de CV.");
                            }
                        }
                        else
                        {
                            // Edit path: records the session user as editor, and UpdateCV must
                            // report more than zero affected rows to count as success.
                            CVDato.UsuarioEdicion = sesion.UserID;

                            if (CVBLL.UpdateCV(CVDato) > 0)
                            {
                                Success(frmModal, "Editado de CV exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en la edición de CV.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {CVDatosVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { Result = false });
        }
        #endregion
        #region Modal Experiencia
        /// <summary>
        /// Opens the experience sub-modal already tied to the given CV and always in ALTA mode. The
        /// next line writes into CVExperienciaVM.experiencia directly, so it relies on the view
        /// model creating that object.
        /// </summary>
        public ActionResult ModalExperiencia(int idCV)
        {
            CVExperienciaVM CVExperienciaVM = new CVExperienciaVM();
            CVExperienciaVM.experiencia.cv_id = idCV;
            CVExperienciaVM.modo = "ALTA";

            return PartialView("ModalExperiencia", CVExperienciaVM);
        }

        /// <summary>
        /// Lists a CV's experiences for the sub-grid; on error the list stays empty. The JSON key
        /// is CVlist, the same key as the main grid.
        /// </summary>
        public JsonResult LlenarJSONGrillaExperiencia(int idCV)
        {
            IList<CVExperienciaDTO> experiencias = new List<CVExperienciaDTO>();

            try
            {
                experiencias = CVBLL.GetExperienciasByCVID(idCV);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener los CVs.");
            }

            var jsonResult = Json(new { CVlist = experiencias.ToArray() }, JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Fetches one experience for editing, wrapped with Result true. On failure it returns
        /// Result false without AllowGet, so a GET caller that hits the error path is refused by
        /// the JSON result.
        /// </summary>
        public JsonResult GetExperienciaByID(int idExperiencia)
        {
            JsonResult jsonResult = new JsonResult();

            try
            {
                jsonResult = Json(new { Result = true, experiencia = CVBLL.GetExperienciaByID(idExperiencia) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener la experiencia.");
                jsonResult = Json(new { Result = false });
            }

            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Saves an experience with the same pattern as GuardarDatos: both dates normalised to
        /// yyyy-MM-dd, then insert when modo is "ALTA" and update otherwise. Insert success comes
        /// from a boolean, while update success needs an affected count above zero.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarExperiencia(CVExperienciaVM CVExperienciaVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    CVExperienciaDTO experienciaDTO = CVExperienciaVM.experiencia;
                    Sesion sesion = ObtenerSesion();

                    if (sesion != null)
                    {
                        if (experienciaDTO.date_to != null)
                        {
                            experienciaDTO.date_to = DateTime.Parse(experienciaDTO.date_to).ToString("yyyy-MM-dd");
                        }

                        if (experienciaDTO.date_from != null)
                        {
                            experienciaDTO.date_from = DateTime.Parse(experienciaDTO.date_from).ToString("yyyy-MM-dd");
                        }

                        if (CVExperienciaVM.modo == "ALTA")
                        {
                            experienciaDTO.UsuarioAlta = sesion.UserID;

                            if (CVBLL.InsertExperiencia(experienciaDTO))
                            {
                                Success(frmModal, "Alta de experiencia exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en el alta de experiencia.");
                            }
                        }
                        else
                        {
                            experienciaDTO.UsuarioEdicion = sesion.UserID;

                            if (CVBLL.UpdateExperiencia(experienciaDTO) > 0)
                            {
                                Success(frmModal, "Editado de experiencia exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en la edición de experiencia.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {CVExperienciaVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { Result = false });
        }
        #endregion
        #region Modal Educacion
        /// <summary>
        /// Opens the education sub-modal bound to the CV and in ALTA mode; like ModalExperiencia,
        /// it writes into the nested object that the view model must already hold.
        /// </summary>
        public ActionResult ModalEducacion(int idCV)
        {
            CVEducacionVM CVEducacionVM = new CVEducacionVM();
            CVEducacionVM.educacion.cv_id = idCV;
            CVEducacionVM.modo = "ALTA";

            return PartialView("ModalEducacion", CVEducacionVM);
        }

        /// <summary>
        /// Lists a CV's education records for the sub-grid under the CVlist key, returning an empty
        /// list on error.
        /// </summary>
        public JsonResult LlenarJSONGrillaEducacion(int idCV)
        {
            IList<CVEducacionDTO> educaciones = new List<CVEducacionDTO>();

            try
            {
                educaciones = CVBLL.GetEducacionByCVID(idCV);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener las educaciones.");
            }

            var jsonResult = Json(new { CVlist = educaciones.ToArray() }, JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Fetches one education record for editing; the error result is built without AllowGet,
        /// the same as GetExperienciaByID.
        /// </summary>
        public JsonResult GetEducacionByID(int idEducacion)
        {
            JsonResult jsonResult = new JsonResult();

            try
            {
                jsonResult = Json(new { Result = true, educacion = CVBLL.GetEducacionByID(idEducacion) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener la educación.");
                jsonResult = Json(new { Result = false });
            }

            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Saves an education record: entry_date and end_date are normalised, then the record is
        /// inserted (boolean result) when modo is "ALTA" or updated (count above zero) otherwise.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarEducacion(CVEducacionVM CVEducacionVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    CVEducacionDTO educacionDTO = CVEducacionVM.educacion;
                    Sesion sesion = ObtenerSesion();

                    if (sesion != null)
                    {
                        if (educacionDTO.entry_date != null)
                        {
                            educacionDTO.entry_date = DateTime.Parse(educacionDTO.entry_date).ToString("yyyy-MM-dd");
                        }

                        if (educacionDTO.end_date != null)
                        {
                            educacionDTO.end_date = DateTime.Parse(educacionDTO.end_date).ToString("yyyy-MM-dd");
                        }

                        if (CVEducacionVM.modo == "ALTA")
                        {
                            educacionDTO.UsuarioAlta = sesion.UserID;

                            if (CVBLL.InsertEducacion(educacionDTO))
                            {
                                Success(frmModal, "Alta de educación exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en el alta de educación.");
                            }
                        }
                        else
                        {
                            educacionDTO.UsuarioEdicion = sesion.UserID;

                            if (CVBLL.UpdateEducacion(educacionDTO) > 0)
                            {
                                Success(frmModal, "Editado de educación exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en la edición de educación.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {CVEducacionVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { Result = false });
        }
        #endregion
        #region Modal Entrevista
        /// <summary>
        /// Opens the interview sub-modal bound to the CV and in ALTA mode, writing into the nested
        /// entrevista object of the view model.
        /// </summary>
        public ActionResult ModalEntrevista(int idCV)
        {
            CVEntrevistaVM CVEntrevistaVM = new CVEntrevistaVM();
            CVEntrevistaVM.entrevista.cv_id = idCV;
            CVEntrevistaVM.modo = "ALTA";

            return PartialView("ModalEntrevista", CVEntrevistaVM);
        }

        /// <summary>
        /// Lists a CV's interviews for the sub-grid under the CVlist key, returning an empty list
        /// on error.
        /// </summary>
        public JsonResult LlenarJSONGrillaEntrevista(int idCV)
        {
            IList<CVEntrevistaDTO> entrevistas = new List<CVEntrevistaDTO>();

            try
            {
                entrevistas = CVBLL.GetEntrevistaByCVID(idCV);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener las Entrevistas.");
            }

            var jsonResult = Json(new { CVlist = entrevistas.ToArray() }, JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Fetches one interview for editing; the JSON key is the capitalised Entrevista, unlike
        /// the lowercase experiencia and educacion keys of its sibling actions.
        /// </summary>
        public JsonResult GetEntrevistaByID(int idEntrevista)
        {
            JsonResult jsonResult = new JsonResult();

            try
            {
                jsonResult = Json(new { Result = true, Entrevista = CVBLL.GetEntrevistaByID(idEntrevista) }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al obtener la Entrevista.");
                jsonResult = Json(new { Result = false });
            }

            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }

        /// <summary>
        /// Saves an interview: its single date is normalised, then the interview is inserted when
        /// modo is "ALTA" or updated otherwise, with the session user stamped as creator or editor.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarEntrevista(CVEntrevistaVM CVEntrevistaVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    CVEntrevistaDTO entrevistaDTO = CVEntrevistaVM.entrevista;
                    Sesion sesion = ObtenerSesion();

                    if (sesion != null)
                    {
                        // Same normalisation as the other save actions; a null date is left
                        // untouched and passed on as null.
                        if (entrevistaDTO.date != null)
                        {
                            entrevistaDTO.date = DateTime.Parse(entrevistaDTO.date).ToString("yyyy-MM-dd");
                        }

                        // Any modo other than the exact string "ALTA", including null, goes down
                        // the update path.
                        if (CVEntrevistaVM.modo == "ALTA")
                        {
                            entrevistaDTO.UsuarioAlta = sesion.UserID;

                            if (CVBLL.InsertEntrevista(entrevistaDTO))
                            {
                                Success(frmModal, "Alta de Entrevista exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en el alta de Entrevista.");
                            }
                        }
                        else
                        {
                            entrevistaDTO.UsuarioEdicion = sesion.UserID;

                            if (CVBLL.UpdateEntrevista(entrevistaDTO) > 0)
                            {
                                Success(frmModal, "Editado de Entrevista exitosa.");
                                return Json(new { Result = true });
                            }
                            else
                            {
                                Danger(frmModal, "Error en la edición de Entrevista.");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmModal, $"Error en el procesamiento de {CVEntrevistaVM.modo}");
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }

            return Json(new { Result = false });
        }
        #endregion
    }
}
