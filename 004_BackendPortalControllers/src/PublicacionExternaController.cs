/*
 * Backs the admin screens for external publications: page, create/edit modal, type dropdown,
 * filtered JSON grid, delete, enable/disable, Excel export and saving. Errors are handled as in
 * the other controllers here: log, status 404, a Danger message, and an empty or failed JSON
 * result. The grid and the Excel export apply the same rewrite to the search text before querying,
 * so both see the same terms. Saving normalizes the publication date and then inserts or updates
 * according to the modal's mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BackendPortal.Models.Q;
using BackendPortal.BLL;
using BackendPortal.Models.VM;
using BackendPortal.Models;
using BackendPortal.Models.DTO;


namespace BackendPortal.Controllers
{
    public class PublicacionExternaController : BaseController
    {
        // GET: PublicacionExterna
        #region Constantes
        private const string frmPublicacionExterna = "PublicacionExterna";
        #endregion

        #region Métodos

        /// <summary>
        /// Returns the list page view named by frmPublicacionExterna.
        /// </summary>
        [NoDirectAccess]
        public ActionResult PublicacionExterna()
        {
            return View(frmPublicacionExterna);
        }

        /// <summary>
        /// With an id, loads the publication and sets edit mode; without one, sets create mode with
        /// no record. GuardarPublicacionExterna reads modo back to choose insert or update.
        /// </summary>
        [NoDirectAccess]
        public ActionResult ModalPublicacionExterna(int? idPublicacionExterna)
        {
            PublicacionExternaVM PublicacionExternaVM = new PublicacionExternaVM();
            try
            {
                if (idPublicacionExterna.HasValue)
                {
                    PublicacionExternaVM.publicacionExterna = PublicacionExternaBLL.GetPublicacionExternaByID(idPublicacionExterna.Value);
                    PublicacionExternaVM.modo = strEdicion;
                    PublicacionExternaVM.titulo = "Editar Publicación";
                }
                else
                {
                    PublicacionExternaVM.modo = strAlta;
                    PublicacionExternaVM.titulo = "Nueva Publicación";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                // The partial is still rendered after a load error, with status 404 and a Danger
                // message on the list key.
                Response.StatusCode = 404;
                Danger(frmPublicacionExterna, "Error al cargar el formulario.");
            }

            return PartialView("ModalPublicacionExterna", PublicacionExternaVM);
        }

        /// <summary>
        /// Fixed, string-keyed list of publication types for the DDLBasicSCombo partial; Id is the
        /// stored value and Descripcion is what the user sees.
        /// </summary>
        public ActionResult LlenarTiposPublicacionesExternas(string identif)
        {
            BasicSVM viewModel = new BasicSVM();
            try
            {
                viewModel.iLista = new List<BasicS>
                {
                    new BasicS { Id = "book", Descripcion = "Libros y Colaboraciones" },
                    new BasicS { Id = "marvalmedios", Descripcion = "Tordevik en los Medios" },
                    new BasicS { Id = "pubart", Descripcion = "Publicación de Artículos" }
                };
                viewModel.nombre = identif;
                viewModel.placeholder = "Seleccione un Tipo...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los tipos de publicaciones externas.");
            }

            return PartialView("DDLBasicSCombo", viewModel);
        }

        /// <summary>
        /// Grid feed filtered by the bound QBusqueda and returned as { data: [...] }, with the JSON
        /// length limit raised for large result sets.
        /// </summary>
        public JsonResult LlenarJSONGrillaPublicacionExterna(QBusqueda busqueda)
        {
            IList<PublicacionExternaDTO> PublicacionExternas = new List<PublicacionExternaDTO>();
            // When every filter is null, Limit is set to 1 before the query. A supplied text,
            // area, author or date leaves Limit as bound.
            if (busqueda.AreaPractica == null && busqueda.Autor == null && busqueda.FechaDesde == null && busqueda.FechaHasta == null && busqueda.Texto == null)
            {
                busqueda.Limit = 1;
            }
            try
            {
                if (busqueda.Texto != null)
                {
                    // Commas and spaces both become '|'. For example "ley, marca" becomes "ley|
                    // marca" and then "ley||marca".
                    busqueda.Texto = busqueda.Texto.Replace(',', '|');
                    busqueda.Texto = busqueda.Texto.Replace(' ', '|');
                }
                PublicacionExternas = PublicacionExternaBLL.GetPublicacionExternas(busqueda);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPublicacionExterna, "Error al obtener las publicaciones.");
            }
            JsonResult json = Json(new { data = PublicacionExternas.ToArray() }, JsonRequestBehavior.AllowGet);
            json.MaxJsonLength = Int32.MaxValue;
            return json;
        }

        [CheckSession]
        public JsonResult EliminarPublicacionExterna(int idPublicacionExterna)
        {
            try
            {
                // With no session nothing is deleted and the result is success = false with no
                // message.
                Sesion sesion = ObtenerSesion();
                if (sesion != null)
                {
                    PublicacionExternaDTO PublicacionExterna = new PublicacionExternaDTO();
                    PublicacionExterna.UsuarioEdicion = sesion.UserID;
                    PublicacionExterna.id = idPublicacionExterna;

                    // Success needs more than zero affected rows; zero shows a Danger message
                    // without changing the status code.
                    if (PublicacionExternaBLL.EliminarPublicacionExterna(PublicacionExterna) > 0)
                    {
                        Success(frmPublicacionExterna, "El borrado fue exitoso.");
                        return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                    }

                    Danger(frmPublicacionExterna, "Error al borrar la publicación.");
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPublicacionExterna, "Error borrando la publicación.");
            }
            return Json(new { success = false }, JsonRequestBehavior.DenyGet);
        }

        [CheckSession]
        public JsonResult HabilitarPublicacionExterna(int idPublicacionExterna, int habilitado)
        {
            try
            {
                // habilitado = 1 produces the "Habilitada"/"Habilitado" wording; any other value
                // produces the disabled wording.
                if (PublicacionExternaBLL.HabilitarPublicacionExterna(idPublicacionExterna, habilitado) > 0)
                {
                    Success(frmPublicacionExterna, $"{(habilitado == 1 ? "Habilitada" : "Deshabilitada")}.");
                    return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                }
                Danger(frmPublicacionExterna, $"Error en el {(habilitado == 1 ? "Habilitado" : "Deshabilitado")} de la publicación.");
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmPublicacionExterna, $"Hubo un error en el {(habilitado == 1 ? "Habilitado" : "Deshabilitado")} de la publicación.");
            }
            return Json(new { success = false }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Exports the filtered publications to Excel. Unlike the grid, it never sets Limit when no
        /// filter is given.
        /// </summary>
        public JsonResult GenerarExcelCompletoPublicacionExternas(QBusqueda busqueda)
        {
            if (busqueda.Texto != null)
            {
                busqueda.Texto = busqueda.Texto.Replace(',', '|');
                busqueda.Texto = busqueda.Texto.Replace(' ', '|');
            }
            // The query is passed as a lambda, so GenerarExcelCompleto decides when the data is
            // fetched.
            return GenerarExcelCompleto(() => PublicacionExternaBLL.GetDataTableCompletoByPublicacionExternas(busqueda)
                                        , frmPublicacionExterna
                                        , 0);
        }

        /// <summary>
        /// Saves the modal form. strAlta inserts; any other modo updates. The session user is
        /// stamped as creator or editor.
        /// </summary>
        [CheckSession]
        public JsonResult GuardarPublicacionExterna(PublicacionExternaVM PublicacionExternaVM)
        {
            string mensajeDanger;
            if (ModelState.IsValid)
            {
                try
                {
                    PublicacionExternaDTO PublicacionExterna = PublicacionExternaVM.publicacionExterna;
                    Sesion sesion = ObtenerSesion();
                    if (sesion != null)
                    {
                        // pub_date is a string. It is parsed with the current culture and
                        // rewritten as yyyy-MM-dd. An unparseable value throws and ends in the
                        // generic "Error en el procesamiento" message.
                        if (PublicacionExterna.pub_date != null)
                            PublicacionExterna.pub_date = DateTime.Parse(PublicacionExterna.pub_date).ToString("yyyy-MM-dd");
                        switch (PublicacionExternaVM.modo)
                        {
                            case strAlta:
                                PublicacionExterna.UsuarioAlta = sesion.UserID;
                                int idPublicacionExterna = PublicacionExternaBLL.InsertPublicacionExterna(PublicacionExterna);
                                if (idPublicacionExterna > 0)
                                {
                                    // The new id is set on the DTO but not returned; the client
                                    // gets only { success = true }.
                                    PublicacionExterna.id = idPublicacionExterna;
                                    Success(frmModal, "Alta de publicación exitosa.");
                                    return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                                }
                                //falló algo
                                Danger(frmModal, "Error en el alta de la publicación.");
                                break;
                            default:
                                PublicacionExterna.UsuarioEdicion = sesion.UserID;
                                if (PublicacionExternaBLL.UpdatePublicacionExterna(PublicacionExterna) > 0)
                                {
                                    Success(frmModal, "Editado de publicación exitosa.");
                                    return Json(new { success = true }, JsonRequestBehavior.DenyGet);
                                }
                                //falló algo
                                Danger(frmModal, "Error en la edición de la publicación.");

                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                    Response.StatusCode = 404;
                    // The message embeds the modal's mode value, so it names the operation that
                    // failed.
                    mensajeDanger = String.Format("Error en el procesamiento de {0}", PublicacionExternaVM.modo);
                    Danger(frmModal, mensajeDanger);
                }
            }
            else
            {
                Danger(frmModal, "Error en los datos del formulario.");
            }
            return Json(new { success = false }, JsonRequestBehavior.DenyGet);
        }
        #endregion
    }
}
