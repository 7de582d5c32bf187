/*
 * Handles the back-office article screens: the list page, the create/edit modal, a filtered JSON
 * grid, an Excel export, delete, enable/disable, tag creation, and the image-position and tag
 * drop-downs. GuardarArticulo saves through ArticuloBLL and then calls ProcesarArchivoUpload. That
 * method stores the uploaded picture under a name built from the article id, records its .jpg name
 * and writes one resized copy for each of 300, 640 and 1000, so the id must be known before the
 * upload runs. The grid and the export both turn commas and spaces in the search text into '|'
 * before passing the QBusqueda to ArticuloBLL.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class ArticuloController : BaseController
    {
        /// <summary>
        /// Form key for messages and name of the list view.
        /// </summary>
        private const string frmArticulo = "Articulo";

        #region Vistas
        [NoDirectAccess]
        public ActionResult Articulo()
        {
            return View(frmArticulo);
        }

        [NoDirectAccess]
        public ActionResult ModalArticulo(int? idArticulo)
        {
            // Created before the try so the partial renders even if GetArticuloByID throws; the
            // view then gets an empty model with status 404.
            ArticuloVM m = new ArticuloVM();

            try
            {
                if (idArticulo != null)
                {
                    m.articulo = ArticuloBLL.GetArticuloByID((int)idArticulo);
                    // GuardarArticulo inserts only when modo is exactly "ALTA"; this value sends
                    // the post down the update path.
                    m.modo = "EDICION";
                    m.titulo = "Editar Artículo";
                }
                else
                {
                    m.modo = "ALTA";
                    m.titulo = "Nuevo Artículo";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);

                Response.StatusCode = 404;
                Danger(frmArticulo, "Error al cargar el formulario.");
            }

            return PartialView("ModalArticulo", m);
        }
        #endregion

        #region Grilla
            /// <summary>
            /// Metodo que trae el Json de articulos.
            /// </summary>
            /// <returns>elemento json devuelto</returns>
        public JsonResult LlenarJSONGrillaArticulo(QBusqueda busqueda)
        {
            IList<ArticuloDTO> lista = new List<ArticuloDTO>();

            //Si no hay parámetros de busqueda....
            if (busqueda.AreaPractica == null && busqueda.Autor == null 
                && busqueda.FechaDesde == null && busqueda.FechaHasta == null && busqueda.Texto == null)
            {
                // With none of the five filters set, Limit becomes 1; any single filter, even
                // FechaDesde alone, leaves Limit as it was bound from the request.
                busqueda.Limit = 1;
            }
            try
            {
                if (busqueda.Texto != null)
                {
                    // Commas and spaces both become '|', e.g. "ley, civil" turns into
                    // "ley||civil": the comma gives "ley| civil", then the space adds the second
                    // bar.
                    busqueda.Texto = busqueda.Texto.Replace(',', '|');
                    busqueda.Texto = busqueda.Texto.Replace(' ', '|');
                }
                lista = ArticuloBLL.GetArticulos(busqueda);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmArticulo,"Error al obtener los artículos.");
            }
            // AllowGet lets the grid fetch this by GET, the rows go under data, and MaxJsonLength
            // is raised so a large result is not refused by the serializer's default limit.
            var jsonResult = Json(new{data = lista.ToArray()},JsonRequestBehavior.AllowGet);
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }
        #endregion

        #region Acciones
        [CheckSession]
        public JsonResult EliminarArticulo(int idArticulo)
        {
            try
            {
                Sesion s = ObtenerSesion();
                if (s != null)
                {
                    // Only the editing user and the id are sent; a positive affected-row count
                    // from EliminarArticulo is success, and a missing session returns success =
                    // false with no message.
                    ArticuloDTO articulo = new ArticuloDTO();
                    articulo.UsuarioEdicion = s.UserID;
                    articulo.id = idArticulo;
                    if (ArticuloBLL.EliminarArticulo(articulo) > 0)
                    {
                        Success(frmArticulo, "El borrado fue exitoso.");
                        return Json(new { success = true });
                    }
                    Danger(frmArticulo, "Error al borrar el artículo.");
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmArticulo, "Error borrando el artículo.");
            }
            return Json(new { success = false });
        }

        [CheckSession]
        public JsonResult HabilitarArticulo(int idArticulo, int habilitado)
        {
            try
            {
                // HabilitarArticulo returns an affected-row count; habilitado 1 reports Habilitado
                // and any other value reports Deshabilitado.
                if (ArticuloBLL.HabilitarArticulo(idArticulo, habilitado) > 0)
                {
                    Success(frmArticulo,
                        String.Format("{0}.",
                        habilitado == 1 ? "Habilitado" : "Deshabilitado"));
                    return Json(new { success = true });
                }
                Danger(frmArticulo,"Error al des/habilitar el artículo.");
            }
            catch(Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmArticulo, "Error en el procesamiento de des/habilitación.");
            }
            return Json(new { success = false });
        }

        public JsonResult GenerarExcelCompletoArticulos(QBusqueda busqueda)
        {
            // Same rewrite as the grid so the export runs the same search, e.g. "a b" becomes
            // "a|b".
            if (busqueda.Texto != null)
            {
                busqueda.Texto = busqueda.Texto.Replace(',', '|');
                busqueda.Texto = busqueda.Texto.Replace(' ', '|');
            }
            // The lambda runs inside GenerarExcelCompleto, which also receives the form key for
            // messages and 0d.
            return GenerarExcelCompleto(
                () =>
                {
                    var data = ArticuloBLL.GetDataTableCompletoByArticulos(busqueda);
                    foreach (System.Data.DataRow r in data.Rows)
                    {
                        // Columns are addressed by position, so these indexes depend on the column
                        // order GetDataTableCompletoByArticulos returns. Columns 1 and 4 go
                        // through Tools.GenerarStringByHtml, and DBNull cells become null instead
                        // of being cast to string, which would throw InvalidCastException.
                        r[1] = r[1].GetType().Equals(typeof(DBNull)) ? null : Tools.GenerarStringByHtml((string)r[1]);
                        r[4] = r[4].GetType().Equals(typeof(DBNull)) ? null : Tools.GenerarStringByHtml((string)r[4]);
                        // Column 7 is prefixed with the WEB_ARTICULOS setting; the key must exist,
                        // since calling ToString on the null returned for a missing key throws
                        // NullReferenceException.
                        r[7] = ConfigurationManager.AppSettings["WEB_ARTICULOS"].ToString() + r[7];
                    }
                    return data;
                }, 
                frmArticulo,
                0d);
        }

        [CheckSession]
        public JsonResult GuardarArticulo(ArticuloVM articuloVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    ArticuloDTO articulo = articuloVM.articulo;

                    Sesion s = ObtenerSesion();
                    if(s!= null)
                    {
                        // Prioritising calls InsightsBLL.Normalizar with the article's id and the
                        // "Articulo" key before the article itself is saved.
                        if(articulo.priorizar == 1)
                        {
                            InsightsBLL.Normalizar(articuloVM.articulo.id, frmArticulo);
                        }
                        // The slug is rebuilt from title_es on every save.
                        articulo.slug = Tools.GenerarSlug(articulo.title_es);
                        // pub_date is parsed under the current culture and stored back as
                        // yyyy-MM-dd text; an unparsable value throws and ends in the catch below.
                        if (articulo.pub_date != null)
                            articulo.pub_date = DateTime.Parse(articulo.pub_date).ToString("yyyy-MM-dd");

                        if (articuloVM.modo == "ALTA")
                        {
                            articulo.UsuarioAlta = s.UserID;
                            // InsertArticulo returns the new id, and a value above zero is
                            // success; the id is copied onto the DTO before the upload because
                            // ProcesarArchivoUpload names the files after it.
                            int idArt = ArticuloBLL.InsertArticulo(articulo);
                            if (idArt > 0)
                            {
                                articulo.id = idArt;
                                // If the upload fails, the article has already been inserted;
                                // control falls through to the alta error message and a second
                                // info log, and the reply is success = false.
                                if (ProcesarArchivoUpload(articulo))
                                {
                                    Success(frmModal, "Alta de artículo exitosa.");                                    
                                    return Json(new { success = true });
                                }
                                else
                                    Tools.GrabarInfoLog("Error al procesar archivo upload artículo. idArticulo:" + idArt.ToString());
                            }
                            Danger(frmModal, "Error en el alta del artículo.");
                            Tools.GrabarInfoLog("Error en el alta del artículo. idArticulo:" + idArt.ToString());
                        }
                        else
                        {
                            articulo.UsuarioEdicion = s.UserID;
                            // UpdateArticulo returns an affected-row count; an edit without a new
                            // picture still succeeds because ProcesarArchivoUpload returns true
                            // when PictureUpload is null.
                            if (ArticuloBLL.UpdateArticulo(articulo) > 0)
                            {
                                if (ProcesarArchivoUpload(articulo))
                                {
                                    Success(frmModal, "Editado de artículo exitosa.");
                                    return Json(new { success = true });
                                }
                                else
                                    Tools.GrabarInfoLog("Error al procesar archivo upload edición artículo. idArticulo:" + articulo.id.ToString());
                            }
                            Danger(frmModal, "Error en la edición del artículo.");
                            Tools.GrabarInfoLog("Error en el edición del artículo. idArticulo:" + articulo.id.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    // The message names the mode, e.g. "Error en el procesamiento de EDICION".
                    Danger(frmModal, 
                        String.Format("Error en el procesamiento de {0}", 
                        articuloVM.modo));
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }
            return Json(new { success = false });
        }
        #endregion

        #region Combos
        public ActionResult LlenarComboPosImg(string identif)
        {
            BasicSVM obj = new BasicSVM();
           
            try
            {
                // Fixed options: the Id values top, center and bottom are what the form submits,
                // and Descripcion is each option's label.
                obj.iLista = new List<BasicS>() { new BasicS() { Id = "top", Descripcion = "Top" }, new BasicS() { Id = "center", Descripcion = "Center" }, new BasicS() { Id = "bottom", Descripcion = "Bottom" } };
                obj.nombre = identif;
                obj.placeholder = "Seleccione una posicion...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener las opciones");
            }
            
            return PartialView("DDLBasicSCombo", obj);
           
        }

        public ActionResult LlenarTags(string identif)
        {
            BasicVM obj = new BasicVM();
            try
            {
                obj.iLista = ArticuloBLL.ObtenerTags();
                obj.nombre = identif;
                obj.placeholder = "Seleccionar Etiquetas...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los tags.");
            }
            
            return PartialView("DDLBasicCombo", obj);
        }

        [CheckSession]
        public JsonResult CrearTag(string tag_es, string tag_en)
        {
            
            try
            {
                // A false result from ValidarTag is reported as a tag already in the base; when
                // validation passes but InsertTag fails, control falls to the generic error after
                // the if.
                if (ArticuloBLL.ValidarTag(tag_es, tag_en))
                {
                    if (ArticuloBLL.InsertTag(tag_es, tag_en))
                    {
                        Success(frmModal,"Alta exitosa de etiqueta.");
                        return Json(new { success = true });
                    }
                }
                else
                {
                    Danger(frmModal, "El tag ingresado ya se encuentra en la base.");
                    return Json(new { success = false });
                }
                Danger(frmModal,"Error en el alta de etiqueta.");
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, String.Format("Error en el procesamiento de alta de etiqueta"));
            }
            return Json(new { success = false });
        }
        #endregion

        #region Upload
        private Boolean ProcesarArchivoUpload(ArticuloDTO articulo)
        {
            // One resized copy is written for each of these values, all at JPEG quality 75 and
            // with height 0 passed through.
            List<int> resoluciones = new List<int> { 300, 640, 1000 };
            int jpgQuality = 75;
            int height = 0;
            // [id] and [formato] are placeholders in the name pattern handed to SubirArchivo.
            string formatoPorId = "Articulo_[id].[formato]";
            // Without a new picture nothing is touched and the method returns true.
            if (articulo.PictureUpload != null)
            {
                String path = SubirArchivo(articulo.PictureUpload, 
                    articulo.id.Value, 
                    formatoPorId, 
                    ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Articulos");
                // The recorded name always ends in .jpg whatever was uploaded, e.g.
                // "Articulo_12.png" becomes "Articulo_12.jpg".
                String filenameJPG = System.IO.Path.ChangeExtension(path, ".jpg");

                // An empty path from SubirArchivo short-circuits before NormalizarPicture, which
                // records the .jpg name and must report a count above zero.
                if (path == String.Empty || ArticuloBLL.NormalizarPicture(articulo.id.Value, filenameJPG) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }

                foreach (int resolucion in resoluciones)
                {
                    // Each copy reads the uploaded file and is written beside it with the size
                    // inserted before the extension, e.g. "Articulo_12.jpg" with 640 gives
                    // "Articulo_12_640.jpg"; the first failed resize returns false and leaves
                    // earlier copies in place.
                    if (!ProcesarArchivoRedimension(
                        new RedimensionData(ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Articulos\\" + path,
                            ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + "Articulos\\" + filenameJPG.Insert(filenameJPG.LastIndexOf('.'), "_" + resolucion.ToString()),
                            jpgQuality,
                            resolucion,
                            height
                        )))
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
