/*
 * Serves the user administration screen: a page action, a JSON feed for its grid, a partial modal
 * form for creating or editing, and POST handlers that save or delete through UsuariosBLL.
 * ModalUsuarios puts modo "ALTA" or "EDICION" into the view model, and Guardar reads that value
 * back from the posted model to choose between insert and update, so the two must agree. Saves and
 * deletes stamp the acting user from the session and report the outcome both as { success } JSON
 * and through a Success or Danger message.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class UsuariosController : BaseController
    {
        /// <summary>
        /// View name for the user list page, also used as the message key for the grid load and the
        /// delete outcome.
        /// </summary>
        private const string frmUsuarios = "Usuarios";

        [NoDirectAccess]
        public ActionResult Usuarios()
        {
            return View(frmUsuarios);
        }

        /// <summary>
        /// Returns { data: [...] } for the grid. If the BLL call throws, the list stays the empty
        /// one created above, so the client still receives { data: [] }, but with status 404.
        /// </summary>
        public JsonResult LlenarJSONGrillaUsuarios()
        {
            IList<UsuariosDTO> usuarios = new List<UsuariosDTO>();
            try
            {
                usuarios = UsuariosBLL.ObtenerUsuarios();

            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmUsuarios, "Error al obtener los usuarios");
            }

            JsonResult result = Json(new
            {
                data = usuarios.ToArray()
            }, JsonRequestBehavior.AllowGet);
            // Lifts the serializer's length cap so a long user list is not rejected for size.
            result.MaxJsonLength = int.MaxValue;
            return result;
        }

        /// <summary>
        /// A null id opens the form in ALTA mode with no user loaded; a value loads that user and
        /// switches to EDICION. On failure the partial view is still returned, holding whatever
        /// fields were set before the exception.
        /// </summary>
        [NoDirectAccess]
        public ActionResult ModalUsuarios(int? idUsuarios)
        {
            UsuariosModalVM usuariosModalVM = new UsuariosModalVM();

            try
            {

                if (idUsuarios.HasValue)
                {
                    usuariosModalVM.usuarios = UsuariosBLL.ObtenerUsuariosById(idUsuarios.Value);
                    usuariosModalVM.modo = "EDICION";
                    usuariosModalVM.titulo = "Editar Usuarios";
                    usuariosModalVM.boton = "Guardar";
                }
                else
                {
                    usuariosModalVM.modo = "ALTA";
                    usuariosModalVM.titulo = "Nuevo Usuario";
                    usuariosModalVM.boton = "Guardar";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmModal, "Error al cargar el formulario de Usuarios.");
            }
            return PartialView("ModalUsuario", usuariosModalVM);
        }

        
        /// <summary>
        /// Any modo other than exactly "ALTA" (the comparison is case-sensitive) falls through to
        /// the update path. An invalid model returns { success = false } without changing the
        /// status code; an exception sets 404 and names the modo in the message.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult Guardar(UsuariosModalVM usuariosModalVM)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    Sesion sesion = ObtenerSesion();

                    //Alta
                    if (usuariosModalVM.modo == "ALTA")
                    {
                        usuariosModalVM.usuarios.UsuarioAlta = sesion.UserID;

                        // Insertar's result is used as the new id: zero or negative is failure,
                        // while e.g. 42 makes the reply success and sets idUsuario to 42.
                        int result = UsuariosBLL.Insertar(usuariosModalVM.usuarios);
                        if (result <= 0)
                        {
                            Danger(frmModal, "Error al insertar el Usuario.");
                            return Json(new { success = false });
                        }
                        usuariosModalVM.usuarios.idUsuario = result;
                        Success(frmModal, "El Usuario ha sido insertado exitosamente.");
                        return Json(new { success = true });
                    }
                    //Edicion
                    usuariosModalVM.usuarios.UsuarioEdicion = sesion.UserID;
                    // A non-positive result from Actualizar is reported as a failed update.
                    if (UsuariosBLL.Actualizar(usuariosModalVM.usuarios) <= 0)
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
                    Danger(frmHome, String.Format("Error en el procesamiento de {0}", usuariosModalVM.modo));
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }
            return Json(new { success = false });
        }

        /// <summary>
        /// Here the catch leaves the status code unchanged, so an exception produces success false
        /// without the 404 the other handlers set.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult EliminarUsuarios(int id)
        {
            try
            {
                Sesion sesion = ObtenerSesion();


                // The session user is passed to Eliminar along with the id; a non-positive result
                // counts as a failed delete.
                if (UsuariosBLL.Eliminar(id, sesion.UserID) <= 0)
                {
                    Danger(frmUsuarios, "Error al eliminar el Usuario");
                    return Json(new { success = false });
                }
                Success(frmUsuarios, "El Usuario ha sido eliminado exitosamente.");
                return Json(new { success = true });


            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Danger(frmUsuarios, "Se produjo un error al eliminar el Usuario.");
            }
            return Json(new { success = false });
        }

    }
}
