/*
 * Serves the back-office screens for practice areas: a page, a create/edit modal, a JSON grid
 * feed, two drop-down partials, deletion and saving, all delegating data work to AreaPracticaBLL.
 * The modal sets modo to "ALTA" or "EDICION", and that value comes back in the posted
 * AreaPracticaVM so GuardarAreaPractica can choose between insert and update before it writes the
 * area's items. When an action catches an exception, it logs it through Tools.GrabarErrorLog, sets
 * status 404 and records a Danger message. It still returns its normal result type, so the client
 * receives a body even on failure.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.VM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class AreaPracticaController : BaseController
    {
        /// <summary>
        /// Form key passed to Success and Danger for page-level messages, and also the name of the
        /// main view.
        /// </summary>
        private const string frmAreaPractica = "AreaPractica";
        /// <summary>
        /// Form key for messages raised while filling the drop-down partials.
        /// </summary>
        private const string frmCombo = "Combo";

        #region Vistas
        [NoDirectAccess]
        public ActionResult AreaPractica()
        {
            return View(frmAreaPractica);
        }

        [NoDirectAccess]
        public ActionResult ModalAreaPractica(int? idAreaPractica)
        {
            // Built before the try so the partial still renders if loading fails; the view then
            // gets whatever was filled in, with status 404.
            AreaPracticaVM m = new AreaPracticaVM();

            try
            {
                if (idAreaPractica != null)
                {
                    m.areaPractica= AreaPracticaBLL.GetAreaPracticaByID((int)idAreaPractica);
                    m.Items = AreaPracticaBLL.GetItemsByArea((int)idAreaPractica);
                    // The modo string round-trips through the form: GuardarAreaPractica inserts
                    // only when it equals "ALTA" and updates for any other value, this one
                    // included.
                    m.modo = "EDICION";
                    m.titulo = "Editar Área Práctica";
                }
                else
                {
                    m.modo = "ALTA";
                    m.titulo = "Nueva Área Práctica";
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);

                // The status marks the failure for the client while the modal body below is still
                // returned.
                Response.StatusCode = 404;
                Danger(frmModal, "Error al cargar el formulario.");
            }

            return PartialView("ModalAreaPractica", m);
        }
        #endregion

        #region Grilla
            /// <summary>
            /// Metodo que trae el Json de areaPractica.
            /// </summary>
            /// <returns>elemento json devuelto</returns>
        public JsonResult LlenarJSONGrillaAreaPractica()
        {
            // Starts empty so a failed query still serializes as an empty data array.
            IList<AreaPracticaDTO> lista = new List<AreaPracticaDTO>();

            try
            {
                lista = AreaPracticaBLL.GetAreasPracticas();
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmHome, "Error al obtener las transacciones.");
            }
            
            // AllowGet lets the grid load this by GET, which MVC otherwise refuses for a
            // JsonResult; the rows are wrapped in a data property.
            var jsonResult = Json(new{data = lista.ToArray()},JsonRequestBehavior.AllowGet);
            // Lifts the serializer's default length limit so a large list does not throw during
            // serialization.
            jsonResult.MaxJsonLength = int.MaxValue;
            return jsonResult;
        }
        #endregion

        #region Acciones
        [CheckSession]
        public JsonResult EliminarAreaPractica(int idAreaPractica)
        {
            try
            {
                Sesion s = ObtenerSesion();
                // With no session the method returns success = false without adding any message.
                if (s != null)
                {
                    // Only the id and the editing user are set; EliminarAreaPractica returns an
                    // affected-row count, and a count above zero is success.
                    AreaPracticaDTO areaPractica = new AreaPracticaDTO();
                    areaPractica.id= idAreaPractica;
                    areaPractica.UsuarioEdicion = s.UserID;
                    if (AreaPracticaBLL.EliminarAreaPractica(areaPractica) > 0)
                    {
                        Success(frmAreaPractica, "El borrado fue exitoso.");
                        return Json(new { success = true });
                    }
                    Danger(frmAreaPractica, "Error al borrar el Área de Práctica.");
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmAreaPractica, "Error borrando el Área de Práctica.");
            }
            return Json(new { success = false });
        }

        #endregion
        
        #region Combos
        
        public ActionResult LlenarAreasPracticas(string identif)
        {
            // identif becomes the name of the rendered drop-down, so the one DDLBasicCombo partial
            // serves any field that needs this list.
            BasicVM obj = new BasicVM();

            try
            {
                obj.iLista = AreaPracticaBLL.ObtenerAreasPracticas();
                obj.nombre = identif;
                obj.placeholder = "Seleccionar un Área Práctica...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo,"Error al obtener las áreas prácticas."); 
            }

            return PartialView("DDLBasicCombo", obj);
        }

        public ActionResult LlenarResponsables(string identif)
        {
            BasicVM obj = new BasicVM();

            try
            {
                obj.iLista = AreaPracticaBLL.ObtenerResponsables();
                obj.nombre = identif;
                obj.placeholder = "Seleccionar un Responsable...";
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmCombo, "Error al obtener los responsables.");
            }

            return PartialView("DDLBasicCombo", obj);
        }
        #endregion

        #region BD
        [CheckSession]
        public JsonResult GuardarAreaPractica(AreaPracticaVM areaPracticaVM, List<AreaPracticaItem> Items)
        {
            // Validation failure returns before the session is read, so nothing is written.
            if (!ModelState.IsValid)
            {
                Danger(frmModal, "Error en los datos del formulario.");
                return Json(new { success = false });
            }
            try
            {
                Sesion s = ObtenerSesion();
                if (s != null)
                {
                    // The slug is rebuilt from name_es on every save, so renaming an area also
                    // changes its slug.
                    areaPracticaVM.areaPractica.slug = Tools.GenerarSlug(areaPracticaVM.areaPractica.name_es);
                    // Only "ALTA" inserts; InsertAreaPractica reports success as a bool, while
                    // UpdateAreaPractica returns a count where 0 means nothing was updated.
                    if (areaPracticaVM.modo == "ALTA")
                    {
                        areaPracticaVM.areaPractica.UsuarioAlta = s.UserID;
                        if (!AreaPracticaBLL.InsertAreaPractica(areaPracticaVM.areaPractica))
                        {
                            Danger(frmModal, "Error en el alta de la área práctica.");
                            return Json(new {success = false });
                        }
                    }
                    else
                    {
                        areaPracticaVM.areaPractica.UsuarioEdicion = s.UserID;
                        if (AreaPracticaBLL.UpdateAreaPractica(areaPracticaVM.areaPractica) == 0)
                        {
                            Danger(frmModal, "Error en la edición de la área práctica.");
                            return Json(new {success = false });
                        }
                    }
                    // Items are written only after the area itself saved, since both failure
                    // branches return first. A null Items list becomes an empty one. id.Value must
                    // have a value here, so after an insert the DTO's id has to be filled in;
                    // otherwise Value throws InvalidOperationException and the catch reports the
                    // failure.
                    AreaPracticaBLL.InsertItems(Items??new List<AreaPracticaItem>(), areaPracticaVM.areaPractica.id.Value);
                    Success(frmModal, "Operacion exitosa.");
                    return Json(new { success = true });
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                // The message names the mode, e.g. "Error en el procesamiento de ALTA".
                Danger(frmModal, String.Format("Error en el procesamiento de {0}", areaPracticaVM.modo));
            }
            return Json(new { success = false });
        }
        #endregion

        #region Partial
        public ActionResult AgregarItem()
        {
            // Renders _AgregarItem around a blank AreaPracticaItem.
            return PartialView("_AgregarItem",new AreaPracticaItem());
        }
        #endregion

    }
    
}
