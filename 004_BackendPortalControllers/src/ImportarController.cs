/*
 * Imports Novedades or Publicaciones Externas from an uploaded Excel file. ModalImportar maps the
 * mode letter to an action number (N to 1, P to 2), which the client posts back with the file.
 * GetResultadosResumen only parses the sheet as a dry run. ImportarExcelMasivo parses, inserts
 * through the BLL and, for Novedades, moves and resizes the images named in the rows. Messages
 * collect in the shared Tools.TempMenssage buffer, which each entry point clears first, and alerts
 * go to TempData under the Import key.
 */
using BackendPortal.BLL;
using BackendPortal.Common;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Interfaces;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class ImportarController : BaseController
    {
        #region Properties

        private string frmImport
        {
            get { return "Import"; }
        }

        #endregion


        #region Importar Excel

        // CONTENIDOS
        public ActionResult ModalImportar(string modo)
        {
            // Any mode other than N or P redirects to the site root. Response.Redirect ends the
            // response, so the partial below is not rendered in that case.
            var obj = new Modo();
            switch (modo)
            {
                case "N":
                    obj.titulo = "Importar Novedades";
                    obj.modo = "N";
                    obj.template = "Novedades";
                    obj.Descripcion = "Novedades";
                    obj.Action = 1;
                    break;
                case "P":
                    obj.titulo = "Importar Publicaciones Externas";
                    obj.modo = "P";
                    obj.template = "PublicacionesExternas";
                    obj.Descripcion = "Publicaciones Externas";
                    obj.Action = 2;
                    break;
                default:
                    this.Response.Redirect("/");
                    break;
            }
            return PartialView("ModalImportar", obj);
        }

        /// <summary>
        /// This is a dry run: it fills a throwaway list from the file and reports success when at
        /// least one row was read, with no database writes. Extraction messages are copied from
        /// TempMenssage only on failure.
        /// </summary>
        public JsonResult GetResultadosResumen(FormCollection formCollection)
        {
            Tools.TempMenssage.Clear();
            Result result = new Result { IsEverythingGood = false };
            if (Request != null)
            {
                try
                {

                    // A missing or non-numeric action makes Parse throw, and the catch reports it
                    // as an Excel extraction error.
                    int action = Int32.Parse(Request["action"]);
                    HttpPostedFileBase file = Request.Files["file"];

                    if (file != null)
                    {

                        switch (action)
                        {
                            case 1:
                                IList<NovedadDTO> novedades = new List<NovedadDTO>();
                                result.IsEverythingGood = CheckExcelImportacion<NovedadDTO>(novedades, file);
                                if (!result.IsEverythingGood)
                                {
                                    result.Errors = Tools.TempMenssage.ToString();
                                }
                                break;
                            case 2:
                                IList<PublicacionExternaDTO> publicacionesExternas = new List<PublicacionExternaDTO>();
                                result.IsEverythingGood = CheckExcelImportacion<PublicacionExternaDTO>(publicacionesExternas, file);
                                if (!result.IsEverythingGood)
                                {
                                    result.Errors = Tools.TempMenssage.ToString();
                                }
                                break;

                            default:
                                Danger(frmImport, "Error al seleccionar una acción.");
                                break;
                        }
                    }
                    else
                    {
                        Danger(frmImport, "Debe seleccionar un archivo.");
                    }
                }
                catch (Exception e)
                {
                    Tools.GrabarErrorLog(e);
                    Danger(frmImport, "Error al extraer los datos del Excel.");
                }
            }


            return Json(result);
        }

        /// <summary>
        /// Performs the real import. For Novedades the order matters: the callback generates slugs
        /// before the insert, and images are handled only after a successful insert, because
        /// SaveImage records each new file name against the row id.
        /// </summary>
        [CheckSession]
        public JsonResult ImportarExcelMasivo(FormCollection formCollection)
        {
            Tools.TempMenssage.Clear();
            Result result = new Result { IsEverythingGood = false };
            if (Request != null)
            {
                try
                {


                    int action = Int32.Parse(Request["action"]);
                    HttpPostedFileBase file = Request.Files["file"];

                    if (file != null)
                    {

                        switch (action)
                        {
                            case 1:
                                IList<NovedadDTO> novedades = new List<NovedadDTO>();
                                // Extraction fills the novedades list in place, so the same
                                // instance carries the parsed rows into ImportarImagenesMasivo.
                                result.IsEverythingGood = OperacionesImportarExcelMasivo<NovedadDTO>(novedades, file, action, GenerarSlugMasivo);

                                if (result.IsEverythingGood)
                                {
                                    // Each image is renamed to Novedad_ plus the row id plus its
                                    // own extension, with resized copies at widths 640 and 1000.
                                    RedimensionImage red = new RedimensionImage
                                    {
                                        Widths = new List<int> { 640, 1000 },
                                        Quality = 75,
                                        Height = 0,
                                        Format = @"Novedad_[id].[formato]",
                                        DirectoryName = @"Novedades"
                                    };
                                    ImportarImagenesMasivo(novedades, red);
                                }
                                // Copied even on success, so per-image warnings from SaveImage and
                                // RedimensionImages reach the client.
                                result.Errors = Tools.TempMenssage.ToString();
                                break;
                            case 2:
                                IList<PublicacionExternaDTO> publicacionesExternas = new List<PublicacionExternaDTO>();
                                result.IsEverythingGood = OperacionesImportarExcelMasivo<PublicacionExternaDTO>(publicacionesExternas, file, action);

                                break;
                            default:
                                Danger(frmImport, "Error al seleccionar una acción.");
                                break;
                        }
                    }
                    else
                    {
                        Danger(frmImport, "Debe seleccionar un archivo.");
                    }
                }
                catch (MySqlConnector.MySqlException ex) // los procedimientos informan con MYSQL_ERRNO 101 (SIGNAL)
                {
                    // For number 101 the procedure's own message is shown as is; any other
                    // database error gets a generic text.
                    if (ex.Number == 101)
                        Danger(frmImport, "Error: " + ex.Message);
                    else
                        Danger(frmImport, "Error al ingresar los datos en la DB. Por favor vuelva a intentar.");

                    Tools.GrabarErrorLog(ex);
                }
                catch (Exception e)
                {
                    Tools.GrabarErrorLog(e);
                    Danger(frmImport, "Error al extraer los datos del Excel.");
                }
            }

            return Json(result);
        }

        #endregion

        public ActionResult LlenarPanelResultados(string resultados)
        {
            var obj = new ResultadoVM();
            obj.resultados = resultados;
            return PartialView("Resultado", obj);
        }


        #region Operaciones Imagenes

        /// <summary>
        /// Moves one image out of the temp folder, stores its new name on the row through
        /// NormalizarImagen, then writes the resized copies. An exception stops the remaining steps
        /// for this image only; it is logged and noted in TempMenssage, and ImportarImagenesMasivo
        /// moves on to the next row.
        /// </summary>
        void SaveImage(RedimensionImage red, string originPath, string destinyPath, int id, string name)
        {
            try
            {
                var newName = RenameAndMove(originPath, name, red.Format, id, destinyPath);
                NovedadBLL.NormalizarImagen(id, newName);
                RedimensionImages(red, newName, destinyPath);
            }
            catch (Exception e)
            {
                Tools.GrabarErrorLog(e);
                Tools.TempMenssage.Append("Ocurrio un error al Guardar la imagen: " + name + " de la novedad: " + id + ". Esta la podrá encontrar en el directorio temporal.,");
            }
        }
        string RenameAndMove(string originPath, string name, string format, int id, string destinyPath)
        {
            // Paths are built by plain concatenation, so originPath and destinyPath must end with
            // a directory separator.
            var fi = new FileInfo(originPath + name);
            // Normalizes the origin folder to end with exactly one separator. Any name whose full
            // path falls outside that folder, such as one with ..\ segments, is rejected, and
            // SaveImage catches the ArgumentException.
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(originPath) ? "." : originPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!fi.FullName.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Nombre de imagen inválido: " + name);
            string newName = "";
            try
            {
                // fi.Extension includes the dot and keeps its case, which is why ".[formato]" is
                // replaced as a whole. For example, Novedad_[id].[formato], id 7 and foto.JPG give
                // Novedad_7.JPG. MoveTo throws if a file with that name already exists in the
                // destination.
                newName = format.Replace("[id]", id.ToString()).Replace(".[formato]", fi.Extension);
                fi.MoveTo(destinyPath + newName);
                return newName;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Makes one resize per configured width, naming each output with _width before the last
        /// dot. For example, Novedad_7.jpg at 640 gives Novedad_7_640.jpg plus a .webp twin. A
        /// failed width only adds a message, and the next width is still tried.
        /// </summary>
        void RedimensionImages(RedimensionImage red, string newName, string destinyPath)
        {
            foreach (var width in red.Widths)
            {
                if (!ProcesarArchivoRedimension(new RedimensionData(destinyPath + newName, destinyPath + newName.Insert(newName.LastIndexOf('.'), "_" + width), red.Quality, width, red.Height)))
                {
                    Tools.TempMenssage.Append("La Imagen: " + newName + "No pudo ser redimensionada al tamaño: " + width);
                }
            }
        }

        #endregion

        #region Operaciones Importar

        void GenerarSlugMasivo<T>(IList<T> list) where T : class, ISlug, new()
        {
            foreach (var obj in list)
            {
                // The slug is derived from title_es only, and any slug already in the row is
                // replaced.
                obj.slug = Tools.GenerarSlug(obj.title_es);
            }
        }

        /// <summary>
        /// Returns true when extraction yields at least one row; the caller discards the rows.
        /// </summary>
        bool CheckExcelImportacion<T>(IList<T> list, HttpPostedFileBase excel) where T : class, new()
        {
            if (Tools.GenericExtraerDatosExcelMasivo<T>(excel, list).Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extracts rows into the list, runs the optional callback, then inserts with the BLL
        /// chosen by action. The action must match T, since each "as" cast gives null for a
        /// mismatched pair. An empty sheet returns false with no alert. Exceptions, including
        /// MySqlException, propagate to ImportarExcelMasivo's handlers.
        /// </summary>
        bool OperacionesImportarExcelMasivo<T>(IList<T> list, HttpPostedFileBase excel, int action, Action<IList<T>> callback = null) where T : class, new()
        {
            bool resultado = false;

            try
            {
                Tools.GenericExtraerDatosExcelMasivo<T>(excel, list);

                if (list.Count > 0)
                {
                    if (callback != null)
                    {
                        callback(list);
                    }

                    switch (action)
                    {
                        case 1:
                            resultado = NovedadBLL.InsertNovedades(list as IList<NovedadDTO>);
                            break;
                        case 2:
                            resultado = PublicacionExternaBLL.InsertPublicacionesExternas(list as IList<PublicacionExternaDTO>);
                            break;
                        default:
                            Danger(frmImport, "Opcion Incorrecta.");
                            break;
                    }
                    if (resultado)
                    {
                        Success(frmImport, "Importacion Realizada Con Éxito.");
                    }
                    else
                    {
                        Danger(frmImport, "Error al Realizar La Importación.");
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }


            return resultado;
        }
        void ImportarImagenesMasivo<T>(IList<T> list, RedimensionImage red) where T : class, IImagen, new()
        {
            // The settings keys come from DirectoryName in upper case: Novedades reads
            // DIR_TEMP_IMAGES_NOVEDADES and DIR_REPOSITORIO_NOVEDADES.
            var tmpPath = ConfigurationManager.AppSettings["DIR_TEMP_IMAGES_" + red.DirectoryName.ToUpper()];
            var repPath = ConfigurationManager.AppSettings["DIR_REPOSITORIO_" + red.DirectoryName.ToUpper()];

            foreach (var obj in list)
            {
                // Rows without an image name are skipped.
                if (obj.imagen != null)
                {

                    SaveImage(red, tmpPath, repPath, obj.id, obj.imagen);
                }
            }
        }

        void DeleteAllFilesByDirectory(string directoryPath)
        {
            // Deletes only the files directly inside the folder; subfolders and their contents
            // stay.
            foreach (string filePath in Directory.EnumerateFiles(directoryPath))
                System.IO.File.Delete(filePath);
        }

        /// <summary>
        /// A null ImagenUpload counts as success. Otherwise the file is saved under DIR_REPOSITORIO
        /// plus DirectoryName, and its name is recorded with NormalizarImagen, where a result of 0
        /// or less counts as failure. Copies are then resized for each width, stopping with false
        /// and a Modal alert at the first failure.
        /// </summary>
        bool ProcesarArchivoUpload<T>(T obj) where T : UploadImage
        {

            if (obj.ImagenUpload != null)
            {
                var nombreArchivo = SubirArchivo(obj.ImagenUpload, obj.Id, obj.Format, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + obj.DirectoryName);
                if (nombreArchivo == string.Empty || NovedadBLL.NormalizarImagen(obj.Id, nombreArchivo) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }

                foreach (var width in obj.Widths)
                {
                    // The original stays beside its copies, and each copy's name gets _width
                    // inserted before the last dot.
                    if (!ProcesarArchivoRedimension(new RedimensionData(ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + obj.DirectoryName + "\\" + nombreArchivo, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + obj.DirectoryName + "\\" + nombreArchivo.Insert(nombreArchivo.LastIndexOf('.'), "_" + width), obj.Quality, width, obj.Height)))
                    {
                        Danger(frmModal, "Error en el alta de la redimensión.");
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
