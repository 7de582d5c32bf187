/*
 * Backs the admin screens for professionals: the page and its create/edit modal, a JSON grid feed,
 * delete, enable/disable, dropdown partials and saving. Most actions wrap the business-layer call
 * in try/catch, log through Tools.GrabarErrorLog, set status 404 and report a message through
 * Danger. The client then gets an empty or failed result instead of an exception. Saving inserts
 * or updates the record, and ProcesarArchivoUpload then stores the uploaded vCard and picture and
 * writes resized copies. Deleting or disabling a professional asks the business layer which
 * publications lost their author, and SendEmailCheckAutores mails that list.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class ProfesionalController : BaseController
    {
        // GET: Profesional
        #region Constantes
        private const string frmProfesional = "Profesional";
        /// <summary>
        /// Message key for the dropdown-filling actions below, kept apart from the list and modal
        /// keys.
        /// </summary>
        private const string frmCombo = "Combo";
        #endregion

        #region Métodos

        [NoDirectAccess]
        public ActionResult Profesional()
        {
            return View(frmProfesional);
        }

        /// <summary>
        /// Builds the modal's view model: with an id it loads the record and sets edit mode;
        /// without one it leaves the record unset and sets create mode. GuardarProfesional later
        /// reads modo to choose insert or update.
        /// </summary>
        [NoDirectAccess]
        public ActionResult ModalProfesional(int? idProfesional)
        {
            ProfesionalVM profesionalVM = new ProfesionalVM();
            try
            {
                if (idProfesional.HasValue)
                {
                    profesionalVM.profesional = ProfesionalBLL.GetProfesionalByID(idProfesional.Value);
                    profesionalVM.modo = strEdicion;
                    profesionalVM.titulo = "Editar Profesional";
                }
                else
                {
                    profesionalVM.modo = strAlta;
                    profesionalVM.titulo = "Nuevo Profesional";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                // On a load failure the partial is still rendered with whatever the view model
                // holds, but with a 404 status.
                Response.StatusCode = 404;
                Danger(frmModal, "Error al cargar el formulario.");
            }

            return PartialView("ModalProfesional", profesionalVM);
        }

        /// <summary>
        /// Feeds the list grid as { data: [...] }. On failure the list stays empty, so the client
        /// receives an empty array with status 404 rather than an exception.
        /// </summary>
        public JsonResult LlenarJSONGrillaProfesional()
        {
            IList<ProfesionalDTO> Profesionales = new List<ProfesionalDTO>();
            try
            {
                Profesionales = ProfesionalBLL.GetProfesionales();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmHome, "Error al obtener los profesionales.");
            }
            JsonResult json = Json(new { data = Profesionales.ToArray() }, JsonRequestBehavior.AllowGet);
            // Raises the serializer's default length limit so a large list of professionals can
            // still be serialized.
            json.MaxJsonLength = Int32.MaxValue;
            return json;
        }

        /// <summary>
        /// Deletes by id, stamping the session user as editor. Returns success only when the
        /// business layer reports more than zero affected rows.
        /// </summary>
        [CheckSession]
        public JsonResult EliminarProfesional(int idProfesional)
        {
            try
            {
                // With no session the method falls through to success = false without any Danger
                // message.
                Sesion sesion = ObtenerSesion();
                if (sesion != null)
                {
                    ProfesionalDTO profesional = new ProfesionalDTO();
                    profesional.UsuarioEdicion = sesion.UserID;
                    profesional.id = idProfesional;

                    // Only a delete that actually affected rows triggers the check for
                    // publications left without an author.
                    if (ProfesionalBLL.EliminarProfesional(profesional) > 0)
                    {
                        //Obtener los Autores de Profesionales asignados a Publicaciones
                        SendEmailCheckAutores(ProfesionalBLL.ChequearPublicacionesAutor(idProfesional));

                        Success(frmProfesional, "El borrado fue exitoso.");
                        return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                    }

                    Danger(frmProfesional, "Error al borrar el Profesional.");
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmProfesional, "Error borrando el Profesional.");
            }
            return Json(new { success = false }, JsonRequestBehavior.DenyGet);
        }

        [CheckSession]
        public JsonResult HabilitarProfesional(int idProfesional, int habilitado)
        {
            try
            {
                // Any value other than 1 takes the "Deshabilitado" wording below. Only exactly 0
                // triggers the author check and email.
                if (ProfesionalBLL.HabilitarProfesional(idProfesional, habilitado) > 0)
                {
                    if (habilitado == 0)//Deshabilitado
                    {
                        //Obtener los Autores de Profesionales asignados a Publicaciones
                        SendEmailCheckAutores(ProfesionalBLL.ChequearPublicacionesAutor(idProfesional));
                    }
                    // With habilitado = 1 this reads "Habilitado."; with 0 it reads
                    // "Deshabilitado.".
                    Success(frmProfesional, $"{(habilitado == 1 ? "Habilitado" : "Deshabilitado")}.");
                    return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
            }
            // Reached both when the business layer affects zero rows and after a caught exception,
            // so both cases show the same message. Only the exception path also sets status 404.
            Danger(frmProfesional, "Error en el módulo de Profesionales, al intentar " + $"{(habilitado == 1 ? "Habilitar" : "Deshabilitar")}.");
            return Json(new { success = false }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Mails the list of publications with no author. Any failure is logged and shown as a
        /// Warning only, so the caller's delete or disable still reports success.
        /// </summary>
        [NonAction]
        private void SendEmailCheckAutores(IList<CheckPublicacionesDTO> pubSinAutores)
        {
            try
            {
                // An empty list sends no mail. Each publication becomes one "Artículo: title -
                // Fecha: date<br/>" line in the HTML body, with the date in the current culture's
                // short format.
                if (pubSinAutores.Count > 0) //Hay publicaciones sin autor asignado
                {
                    Tools.SendMail(new QEmail()
                    {
                        Subject = "¡ARTÍCULOS SIN AUTOR!",
                        Contenido = string.Concat(pubSinAutores.Select(p => "Artículo: " + p.Title + " - Fecha: " + p.Date.ToShortDateString() + "<br/>"))
                    });
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarInfoLog("Error al enviar el email desde SendEmailCheckAutores");
                Tools.GrabarErrorLog(ex);
                Warning(frmProfesional, "No fue posible enviar el email.");
            }
        }

        #region Combo

        /// <summary>
        /// Renders the shared dropdown partial filled with professionals. identif becomes the
        /// control's name so one partial can serve several fields.
        /// </summary>
        public ActionResult LlenarProfesionales(string identif)
        {
            BasicVM viewModel = new BasicVM();
            try
            {
                viewModel.iLista = ProfesionalBLL.ObtenerProfesionales();
                viewModel.nombre = identif;
                viewModel.placeholder = "Seleccione un Profesional...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los profesionales.");
            }

            return PartialView("DDLBasicCombo", viewModel);
        }

        /// <summary>
        /// Same dropdown partial, filled with the speaker list instead of all professionals.
        /// </summary>
        public ActionResult LlenarComboSpeakers(string identif)
        {
            BasicVM viewModel = new BasicVM();
            try
            {
                viewModel.iLista = ProfesionalBLL.GetSpeakers();
                viewModel.nombre = identif;
                viewModel.placeholder = "Seleccione speakers...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener las opciones");
            }

            return PartialView("DDLBasicCombo", viewModel);
        }


        /// <summary>
        /// Same dropdown partial, filled with the language list.
        /// </summary>
        public ActionResult LlenarIdiomas(string identif)
        {
            BasicVM viewModel = new BasicVM();
            try
            {
                viewModel.iLista = ProfesionalBLL.ObtenerIdiomas();
                viewModel.nombre = identif;
                viewModel.placeholder = "Seleccione Idioma...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los idiomas.");
            }

            return PartialView("DDLBasicCombo", viewModel);
        }

        /// <summary>
        /// Role dropdown built from a fixed string-keyed list, so it uses the string-id partial
        /// DDLBasicSCombo instead of DDLBasicCombo.
        /// </summary>
        public ActionResult LlenarRoles(string identif)
        {
            BasicSVM viewModel = new BasicSVM();
            try
            {
                // The stored value is Id. "external" is the same string ProcesarArchivoUpload
                // compares against profesional.kind when naming files.
                viewModel.iLista = new List<BasicS>
                {
                    new BasicS { Id = "partner", Descripcion = "Socio"},
                    new BasicS { Id = "associated", Descripcion = "Asociado"},
                    new BasicS { Id = "associatedsenior", Descripcion = "Asociado Senior Experto"},
                    new BasicS { Id = "consultant", Descripcion = "Consultor"},
                    new BasicS { Id = "writingcenter", Descripcion = "Centro de Escritura"},
                    new BasicS { Id = "external", Descripcion = "Externo"}
                };
                viewModel.nombre = identif;
                viewModel.placeholder = "Seleccione Rol...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los roles.");
            }

            return PartialView("DDLBasicSCombo", viewModel);
        }
        #endregion


        /// <summary>
        /// Saves the modal form. modo equal to strAlta inserts; any other value updates. Returns {
        /// success } and reports the outcome through Success/Danger on the modal key.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarProfesional(ProfesionalVM profesionalVM)
        {
            string mensajeDanger;
            if (ModelState.IsValid)
            {
                try
                {
                    ProfesionalDTO profesional = profesionalVM.profesional;
                    Sesion sesion = ObtenerSesion();
                    if (sesion != null)
                    {
                        // The slug is rebuilt from first and last name on every save, including
                        // edits, so a name change changes the slug.
                        profesionalVM.profesional.slug = Tools.GenerarSlug(profesional.first_name + " " + profesional.last_name);
                        switch (profesionalVM.modo)
                        {
                            case strAlta:
                                profesional.UsuarioAlta = sesion.UserID;
                                // The new id has to be set on the DTO before file processing,
                                // because file names and the normalize calls use profesional.id.
                                int idProfesional = ProfesionalBLL.InsertProfesional(profesional);
                                if (idProfesional > 0)
                                {
                                    profesional.id = idProfesional;
                                    if (ProcesarArchivoUpload(profesional))
                                    {
                                        Success(frmModal, "Alta de profesional exitosa.");
                                        return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                                    }
                                    //falló un archivo: se da de baja el alta para que otro intento no lo duplique
                                    profesional.UsuarioEdicion = sesion.UserID;
                                    ProfesionalBLL.EliminarProfesional(profesional);
                                }
                                //falló algo
                                Danger(frmModal, "Error en el alta del profesional.");
                                break;
                            default:
                                profesional.UsuarioEdicion = sesion.UserID;
                                // The && short-circuits: files are processed only after an update
                                // that affected rows, and a failure in either one yields the edit
                                // error.
                                if (ProfesionalBLL.UpdateProfesional(profesional) > 0 && ProcesarArchivoUpload(profesional))
                                {
                                    Success(frmModal, "Editado exitoso.");
                                    return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                                }
                                //falló algo
                                Danger(frmModal, "Error en la edición del profesional.");

                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    // modo is inserted into the text, e.g. "Error en el procesamiento de "
                    // followed by the mode value.
                    mensajeDanger = String.Format("Error en el procesamiento de {0}", profesionalVM.modo);
                    Danger(frmModal, mensajeDanger);
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }
            return Json(new { success = false }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Stores the uploaded vCard and/or picture under DIR_REPOSITORIO\Profesionales and records
        /// the stored names through the business layer. Returns false, after a Danger message, on
        /// the first failed step; returns true when there was nothing to upload.
        /// </summary>
        private bool ProcesarArchivoUpload(ProfesionalDTO profesional)
        {
            //set Redimensiones
            List<int> redimensiones = new List<int>() { 160, 288, 416, 800 };
            // Quality and height are passed unchanged to every resize below; only the width
            // varies.
            int quality = 75;
            int height = 0;

            // Base name for stored files, with the "[formato]" token passed to SubirArchivo. Kind
            // "external" with id 42 gives "ext-42.[formato]"; any other kind uses the initials,
            // e.g. "JP.[formato]".
            string strArchivo = profesional.kind == "external" ? string.Concat("ext-", profesional.id, ".[formato]") : string.Concat(profesional.initials, ".[formato]");

            //Renormalizar VCard
            if (profesional.VCardUpload != null)
            {
                string nombreArchivo = SubirArchivo(profesional.VCardUpload, profesional.id, strArchivo, string.Concat(ConfigurationManager.AppSettings["DIR_REPOSITORIO"], "Profesionales"));
                // An empty name from SubirArchivo or zero affected rows from NormalizarVCard both
                // count as failure.
                if (nombreArchivo == string.Empty || ProfesionalBLL.NormalizarVCard(profesional.id, nombreArchivo) <= 0)
                {
                    //falló algo
                    Danger(frmModal, "Error en el alta de la vcard.");
                    return false;
                }
            }

            //Renormalizar Picture
            if (profesional.PictureUpload != null)
            {
                string nombreArchivo = SubirArchivo(profesional.PictureUpload, profesional.id, strArchivo, string.Concat(ConfigurationManager.AppSettings["DIR_REPOSITORIO"], "Profesionales"));
                // The picture is recorded under a .png name, e.g. "JP.jpg" becomes "JP.png".
                // Resized copies take this name, while their source is the file as uploaded.
                string nombreRedArchivo = System.IO.Path.ChangeExtension(nombreArchivo, ".png");
                // The emptiness check is on the uploaded name. The business layer receives the
                // .png name.
                if (nombreArchivo == string.Empty || ProfesionalBLL.NormalizarPicture(profesional.id, nombreRedArchivo) <= 0)
                {
                    //falló algo
                    Danger(frmModal, "Error en el alta de la imgen.");
                    return false;
                }
                //Redimensiones
                foreach (int redimension in redimensiones)
                {
                    // Each width is inserted before the last dot of the .png name: "JP.png" yields
                    // JP_160.png, JP_288.png, JP_416.png and JP_800.png. The result of each resize
                    // is not checked.
                    ProcesarArchivoRedimension(new RedimensionData(inputRuta: string.Concat(ConfigurationManager.AppSettings["DIR_REPOSITORIO"], "Profesionales\\", nombreArchivo),
                                                                   outputRuta: string.Concat(ConfigurationManager.AppSettings["DIR_REPOSITORIO"], "Profesionales\\", nombreRedArchivo.Insert((nombreRedArchivo.LastIndexOf('.')), "_" + redimension.ToString())),
                                                                   quality: quality, width: redimension, height: height));
                }
            }

            return true;
        }
        #endregion
    }
}
