/*
 * Backs the Varios content screen, whose tabs each edit one fixed record, plus a grid and a modal
 * editor for VariosDTO rows. Each tab has a load action that fetches row unicaFila through
 * VariosBLL into a tab view model and returns a partial view, and a matching save action that
 * stamps UsuarioEdicion from the session and calls the BLL update. The DoingBusiness and Brochure
 * saves then upload optional Spanish and English files through ProcesarArchivoUpload and record
 * the stored names. Every save replies with { success } JSON together with a Success or Danger
 * message keyed by form.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;


namespace BackendPortal.Controllers
{
    public class VariosController : BaseController
    {
        /// <summary>
        /// View name of the screen and the message key used by every tab load and tab save; the
        /// modal editor reports under frmModal instead.
        /// </summary>
        private const string frmVarios = "Varios";
        /// <summary>
        /// Id of the single record every tab loader reads, so each tab always shows and edits row 1
        /// of its data.
        /// </summary>
        private const int unicaFila = 1;

        #region Form Varios
        /// <summary>
        /// The shell view gets a model with only boton set; tab content is fetched separately from
        /// the tab actions below as partial views.
        /// </summary>
        [NoDirectAccess]
        public ActionResult Varios()
        {
            VariosModalVM VariosModalVM = new VariosModalVM
            {
                boton = "Guardar"
            };
            return View(frmVarios, VariosModalVM);
        }

        /// <summary>
        /// Fills contactoDTO from row unicaFila. If the BLL throws, contactoDTO stays unset, the
        /// status becomes 404 and the partial view is still rendered with the empty model; the
        /// other tab loaders follow this same pattern.
        /// </summary>
        public ActionResult Contacto()
        {
            TabVariosContactoVM tabVM = new TabVariosContactoVM();
            try
            {
                tabVM.contactoDTO = VariosBLL.ObtenerContactoById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");
                
            }
            return PartialView("Contacto", tabVM);

        }

        /// <summary>
        /// Same load pattern as Contacto, filling oportunidadesDTO from row unicaFila.
        /// </summary>
        public ActionResult Oportunidades()
        {
            TabVariosOportunidadesVM tabVM = new TabVariosOportunidadesVM();
            try
            {
                tabVM.oportunidadesDTO = VariosBLL.ObtenerOportunidadesById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("Oportunidades", tabVM);

        }

        /// <summary>
        /// Same load pattern, filling perfilDeEstudioDTO from row unicaFila.
        /// </summary>
        public ActionResult PerfilDeEstudio()
        {
            TabVariosPerfilDeEstudioVM tabVM = new TabVariosPerfilDeEstudioVM();
            try
            {
                tabVM.perfilDeEstudioDTO = VariosBLL.ObtenerPerfilDeEstudioById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("PerfilDeEstudio", tabVM);

        }

        /// <summary>
        /// Same load pattern, filling probonoDTO from row unicaFila.
        /// </summary>
        public ActionResult Probono()
        {
            TabVariosProbonoVM tabVM = new TabVariosProbonoVM();
            try
            {
                tabVM.probonoDTO = VariosBLL.ObtenerProbonoById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("Probono", tabVM);

        }

        /// <summary>
        /// Same load pattern, filling doingBusinessDTO; the matching save also handles the file
        /// uploads.
        /// </summary>
        public ActionResult DoingBusiness()
        {
            TabVariosDoingBusinessVM tabVM = new TabVariosDoingBusinessVM();
            try
            {
                tabVM.doingBusinessDTO = VariosBLL.ObtenerDoingBusinessById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("DoingBusiness", tabVM);

        }

        /// <summary>
        /// Same load pattern, filling brochureDTO; the matching save also handles the file uploads.
        /// </summary>
        public ActionResult Brochure()
        {
            TabVariosBrochureVM tabVM = new TabVariosBrochureVM();
            try
            {
                tabVM.brochureDTO = VariosBLL.ObtenerBrochureById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("Brochure", tabVM);

        }


        /// <summary>
        /// Besides loading, strips markup and CRLF pairs from both panel_oportunidades texts before
        /// they reach the view; each language is cleaned only when its text is not null.
        /// </summary>
        public ActionResult Paneles()
        {
            TabVariosPanelesVM tabVM = new TabVariosPanelesVM();
            try
            {
                // If this returns null, the property checks below throw and the catch path runs,
                // giving status 404 and an empty panels model.
                tabVM.panelesDTO = VariosBLL.ObtenerPanelesById(unicaFila);

                if (tabVM.panelesDTO.panel_oportunidades_es != null)
                {
                    // Removes opening, closing and self-closing tags whose attributes are all
                    // double-quoted name="value" pairs, e.g. <p class="x">Hola</p> becomes Hola
                    // and <br/> disappears; a tag with an unquoted or single-quoted attribute does
                    // not match and is left in place.
                    tabVM.panelesDTO.panel_oportunidades_es = System.Text.RegularExpressions.Regex.Replace(tabVM.panelesDTO.panel_oportunidades_es, "</?\\w+(\\s+[a-zA-Z]+=\"[^\"]*\")*\\s*/?>", "", RegexOptions.IgnoreCase);
                    // Then removes each carriage-return plus line-feed pair, e.g. "A\r\nB" becomes
                    // "AB"; a lone line feed is kept.
                    tabVM.panelesDTO.panel_oportunidades_es = System.Text.RegularExpressions.Regex.Replace(tabVM.panelesDTO.panel_oportunidades_es, @"\r\n", "", RegexOptions.IgnoreCase);
                }

                if (tabVM.panelesDTO.panel_oportunidades_en != null)
                {
                    // The same two passes for the English text, in the same order: tags first,
                    // then CRLF pairs.
                    tabVM.panelesDTO.panel_oportunidades_en = System.Text.RegularExpressions.Regex.Replace(tabVM.panelesDTO.panel_oportunidades_en, "</?\\w+(\\s+[a-zA-Z]+=\"[^\"]*\")*\\s*/?>", "", RegexOptions.IgnoreCase);
                    tabVM.panelesDTO.panel_oportunidades_en = System.Text.RegularExpressions.Regex.Replace(tabVM.panelesDTO.panel_oportunidades_en, @"\r\n", "", RegexOptions.IgnoreCase);
                }

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");
            }
            return PartialView("Paneles", tabVM);
        }

        /// <summary>
        /// Same load pattern, filling avisoLegalDTO from row unicaFila.
        /// </summary>
        public ActionResult AvisoLegal()
        {
            TabVariosAvisoLegalVM tabVM = new TabVariosAvisoLegalVM();
            try
            {
                tabVM.avisoLegalDTO = VariosBLL.ObtenerAvisoLegalById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("AvisoLegal", tabVM);

        }

        /// <summary>
        /// Same load pattern, filling historiaDTO from row unicaFila.
        /// </summary>
        public ActionResult Historia()
        {
            TabVariosHistoriaVM tabVM = new TabVariosHistoriaVM();
            try
            {
                tabVM.historiaDTO = VariosBLL.ObtenerHistoriaById(unicaFila);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("Historia", tabVM);
        }

        /// <summary>
        /// Same load pattern, filling textosMetaDTO from row unicaFila.
        /// </summary>
        public ActionResult TextosMeta()
        {
            TabVariosTextosMetaVM tabVM = new TabVariosTextosMetaVM();
            try
            {
                tabVM.textosMetaDTO = VariosBLL.ObtenerTextosMetaById(unicaFila);

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al cargar el formulario.");

            }
            return PartialView("TextosMeta", tabVM);

        }
        #endregion

        #region Guardar Tabs

        /// <summary>
        /// The session is read before the model check and outside the try, so an exception from
        /// ObtenerSesion is not turned into a JSON reply here. With a valid model the DTO is
        /// stamped and saved, and only a positive update count returns success true; every other
        /// path ends in the shared { success = false } return. The other tab saves follow this same
        /// shape.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabContacto(TabVariosContactoVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.contactoDTO.UsuarioEdicion = sesion.UserID;
                    // A result of 0 or less falls to the else branch and then to the failure reply
                    // at the end.
                    if (VariosBLL.UpdateContacto(tabVM.contactoDTO) > 0)
                    {
                        Success(frmVarios, "Editado exitoso.");
                        return Json(new { success = true });
                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición del profesional.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    // tabVM.modo only fills the message text; the tab loaders never set it, so its
                    // value is whatever the client posted.
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern, updating oportunidadesDTO with the session user as editor.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabOportunidades(TabVariosOportunidadesVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.oportunidadesDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateOportunidades(tabVM.oportunidadesDTO) > 0)
                    {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });
                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición del profesional.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern for perfilDeEstudioDTO.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabPerfilDeEstudio(TabVariosPerfilDeEstudioVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.perfilDeEstudioDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdatePerfilDeEstudio(tabVM.perfilDeEstudioDTO) > 0)
                    {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });

                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de Perfil De Estudio.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern for probonoDTO.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabProbono(TabVariosProbonoVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.probonoDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateProbono(tabVM.probonoDTO) > 0)
                    {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });

                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de Probono.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// The record is updated first and the files afterwards, so if ProcesarArchivoUpload fails
        /// the field changes are already stored while the reply is success false;
        /// ProcesarArchivoUpload posts its own Danger message in that case.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabDoingBusiness(TabVariosDoingBusinessVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.doingBusinessDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateDoingBusiness(tabVM.doingBusinessDTO) > 0)
                    {
                        // Resolves to the DoingBusinessDTO overload, which returns true when
                        // neither language file was sent.
                        if (ProcesarArchivoUpload(tabVM.doingBusinessDTO))
                        {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });
                        }

                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de DoingBusiness.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same update-then-upload order as DoingBusiness: a failed file step leaves the record
        /// updated but replies success false.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabBrochure(TabVariosBrochureVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.brochureDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateBrochure(tabVM.brochureDTO) > 0)
                    {
                        // Resolves to the BrochureDTO overload by argument type.
                        if (ProcesarArchivoUpload(tabVM.brochureDTO))
                        {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });
                        }
                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de Brochure.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern for panelesDTO; the markup stripping done by the Paneles loader is not
        /// repeated here, so the text is saved as posted.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabPaneles(TabVariosPanelesVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.panelesDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdatePaneles(tabVM.panelesDTO) > 0)
                    {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });
                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de Paneles.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern for avisoLegalDTO.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabAvisoLegal(TabVariosAvisoLegalVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.avisoLegalDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateAvisoLegal(tabVM.avisoLegalDTO) > 0)
                    {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });
                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de Paneles.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern for historiaDTO, with the model parameter named variosModalVM.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarHistoria(TabVariosHistoriaVM variosModalVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    variosModalVM.historiaDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateHistoria(variosModalVM.historiaDTO) > 0)
                    {
                        Success(frmVarios, "Editado exitoso.");
                        return Json(new { success = true });

                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición del profesional.");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", variosModalVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }

        /// <summary>
        /// Same save pattern for textosMetaDTO.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarTabTextosMeta(TabVariosTextosMetaVM tabVM)
        {
            Sesion sesion = ObtenerSesion();
            if (ModelState.IsValid)
            {
                try
                {
                    tabVM.textosMetaDTO.UsuarioEdicion = sesion.UserID;

                    if (VariosBLL.UpdateTextosMeta(tabVM.textosMetaDTO) > 0)
                    {
                            Success(frmVarios, "Editado exitoso.");
                            return Json(new { success = true });
                    }
                    else
                    {
                        Danger(frmVarios, "Error en la edición de los Textos Meta");
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmVarios, String.Format("Error en el procesamiento de {0}", tabVM.modo));
                }
            }
            else
            {
                Danger(frmVarios, "Error en los datos del formulario.");

            }
            return Json(new { success = false }); ;
        }
        #endregion

        #region Modal Varios

        /// <summary>
        /// Grid feed for VariosDTO rows; on an exception the empty list is still serialized as {
        /// data: [] } with status 404.
        /// </summary>
        public JsonResult LlenarJSONGrillaVarios()
        {
            IList<VariosDTO> Varios = new List<VariosDTO>();
            try
            {
                Varios = VariosBLL.ObtenerVarios();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmVarios, "Error al obtener los registros");
            }

            JsonResult result = Json(new
            {
                data = Varios.ToArray()
            }, JsonRequestBehavior.AllowGet);
            // Lifts the serializer's length cap so a large result set is not rejected for size.
            result.MaxJsonLength = int.MaxValue;
            return result;
        }

        /// <summary>
        /// A null idVarios opens in ALTA mode with nothing loaded; a value loads that row and sets
        /// EDICION. The model is rendered with the ModalUsuario partial view, and on failure that
        /// view is still returned with the fields set so far.
        /// </summary>
        [NoDirectAccess]
        public ActionResult ModalVarios(int? idVarios)
        {
            VariosModalVM VariosModalVM = new VariosModalVM();

            try
            {

                if (idVarios.HasValue)
                {
                    VariosModalVM.varios = VariosBLL.ObtenerVariosById(idVarios.Value);
                    VariosModalVM.modo = "EDICION";
                    VariosModalVM.titulo = "Editar Varios";
                    VariosModalVM.boton = "Guardar";
                }
                else
                {
                    VariosModalVM.modo = "ALTA";
                    VariosModalVM.titulo = "Nuevo Usuario";
                    VariosModalVM.boton = "Guardar";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al cargar el formulario de Varios.");
            }
            return PartialView("ModalUsuario", VariosModalVM);
        }

        
        /// <summary>
        /// Overloads Guardar by parameter type. Exactly "ALTA" inserts and any other modo updates;
        /// an invalid model or an exception ends in { success = false }, the exception also setting
        /// 404.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult Guardar(VariosModalVM VariosModalVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    Sesion sesion = ObtenerSesion();

                    //Alta
                    if (VariosModalVM.modo == "ALTA")
                    {
                        VariosModalVM.varios.UsuarioAlta = sesion.UserID;

                        // Insertar's result is taken as the new id: a non-positive value is
                        // failure, a positive one is written to varios.id.
                        int result = VariosBLL.Insertar(VariosModalVM.varios);
                        if (result <= 0)
                        {
                            Danger(frmModal, "Error al insertar el Usuario.");
                            return Json(new { success = false });
                        }
                        VariosModalVM.varios.id = result;
                        Success(frmModal, "El Usuario ha sido insertado exitosamente.");
                        return Json(new { success = true });
                    }
                    //Edicion
                    VariosModalVM.varios.UsuarioEdicion = sesion.UserID;
                    // A non-positive result from Actualizar is reported as a failed update.
                    if (VariosBLL.Actualizar(VariosModalVM.varios) <= 0)
                    {
                        Danger(frmModal, "Error al actualizar el Usuario.");
                        return Json(new { success = false });
                    }
                    Success(frmModal, "El Usuario ha sido actualizado exitosamente.");
                    return Json(new { success = true });


                }

                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    Danger(frmHome, String.Format("Error en el procesamiento de {0}", VariosModalVM.modo));
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }
            return Json(new { success = false });
        }

        /// <summary>
        /// Deletes the row with the session user passed along; the catch leaves the status code
        /// unchanged and replies success false.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult EliminarVarios(int id)
        {
            try
            {
                Sesion sesion = ObtenerSesion();


                if (VariosBLL.Eliminar(id, sesion.UserID) <= 0)
                {
                    Danger(frmVarios, "Error al eliminar el Usuario");
                    return Json(new { success = false });
                }
                Success(frmVarios, "El Usuario ha sido eliminado exitosamente.");
                return Json(new { success = true });


            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Danger(frmVarios, "Se produjo un error al eliminar el Usuario.");
            }
            return Json(new { success = false });
        }
        #endregion

        #region Metodos


        /// <summary>
        /// Handles the Spanish file first, then the English; each is optional and skipped when its
        /// upload field is null, so with no files the method returns true. For each file it builds
        /// a name from the record id, e.g. id 1 gives DoingBusiness_1_es.[formato], calls
        /// SubirArchivo with the DIR_REPOSITORIO app setting joined to "Varios" as the folder, and
        /// records the returned name through NormalizarDoingBusinessEs or En. A failed Spanish step
        /// returns false before the English file is tried.
        /// </summary>
        private bool ProcesarArchivoUpload(DoingBusinessDTO doingBusiness)
        {
            //procesamos el archivo - doing business es
            string nombre = "DoingBusiness_" + doingBusiness.id.ToString() + "_es.[formato]";

            if (doingBusiness.doing_business_Upload_es != null)
            {
                //Subimos el archivo en es
                string archivoGuardado = SubirArchivo(doingBusiness.doing_business_Upload_es, doingBusiness.id, nombre, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + frmVarios);
                // The || short-circuits, so the name is recorded only when SubirArchivo returned a
                // non-empty string; an empty string or a non-positive count fails the step.
                if (archivoGuardado == String.Empty || VariosBLL.NormalizarDoingBusinessEs(doingBusiness.id, archivoGuardado) <= 0)
                {
                    Danger(frmVarios, "Error en el alta del archivo en español.");
                    return false;
                }

            }

            //procesamos el archivo - doing business en
            nombre = "DoingBusiness_" + doingBusiness.id.ToString() + "_en.[formato]";

            // nombre now carries the _en suffix, e.g. DoingBusiness_1_en.[formato] for id 1, and
            // goes to the same folder.
            if (doingBusiness.doing_business_Upload_en != null)
            {
                //Subimos el archivo en en
                string archivoGuardado = SubirArchivo(doingBusiness.doing_business_Upload_en, doingBusiness.id, nombre, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + frmVarios);
                // Same success rule as the Spanish step, recorded through
                // NormalizarDoingBusinessEn.
                if (archivoGuardado == String.Empty || VariosBLL.NormalizarDoingBusinessEn(doingBusiness.id, archivoGuardado) <= 0)
                {
                    Danger(frmVarios, "Error en el alta del archivo en inglés.");
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Same flow as the DoingBusinessDTO overload, using the brochure_Upload fields, names like
        /// Brochure_1_es.[formato] and Brochure_1_en.[formato], and NormalizarBrochureEs or En to
        /// record the stored names. Returns true when neither upload field is set.
        /// </summary>
        private bool ProcesarArchivoUpload(BrochureDTO brochure)
        {
            //procesamos el archivo - brochure es
            string nombre = "Brochure_" + brochure.id.ToString() + "_es.[formato]";

            if (brochure.brochure_Upload_es != null)
            {
                //Subimos el archivo en es
                string archivoGuardado = SubirArchivo(brochure.brochure_Upload_es, brochure.id, nombre, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + frmVarios);
                // An empty saved name or a non-positive count from NormalizarBrochureEs stops
                // processing, so the English file is not attempted.
                if (archivoGuardado == String.Empty || VariosBLL.NormalizarBrochureEs(brochure.id, archivoGuardado) <= 0)
                {
                    Danger(frmVarios, "Error en el alta del archivo en español.");
                    return false;
                }

            }

            //procesamos el archivo - brochure en
            nombre = "Brochure_" + brochure.id.ToString() + "_en.[formato]";

            if (brochure.brochure_Upload_en != null)
            {
                //Subimos el archivo en en
                string archivoGuardado = SubirArchivo(brochure.brochure_Upload_en, brochure.id, nombre, ConfigurationManager.AppSettings["DIR_REPOSITORIO"] + frmVarios);
                // Only reached when the Spanish step succeeded or was skipped; failure here
                // returns false after any Spanish name was already recorded.
                if (archivoGuardado == String.Empty || VariosBLL.NormalizarBrochureEn(brochure.id, archivoGuardado) <= 0)
                {
                    Danger(frmVarios, "Error en el alta del archivo en inglés.");
                    return false;
                }

            }
            return true;
        }
        #endregion
    }

}
