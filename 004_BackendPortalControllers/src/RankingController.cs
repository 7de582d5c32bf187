/*
 * Serves the admin screens for recognition (ranking) records: the page and search views, a
 * create/edit modal, visibility toggling, deletion, saving, combo filling, grid data and a full
 * Excel export. Saving goes from Guardar to RankingBLL, which inserts or updates the record.
 * ProcesarArchivoUpload then stores any posted image under imgRuta, records its .jpg name through
 * the BLL and writes copies resized to 150, 300 and 640 pixels wide. Actions answer with JSON
 * wrapper objects and queue user alerts through Success/Danger. Each alert goes under
 * frmReconocimientos for the list page or frmModalReconocimientos for the modal.
 */
using BackendPortal.BLL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using BackendPortal.Models.Q;
using BackendPortal.Models.VM;
using ImageProcessor.Plugins.WebP.Imaging.Formats;
using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Controllers
{
    public class RankingController : BaseController
    {
        /// <summary>
        /// The directory is read from app settings per controller instance. It is joined to file
        /// names by plain concatenation with no separator, so the configured value has to end with
        /// its own path separator.
        /// </summary>
        private string imgRuta = ConfigurationManager.AppSettings["DIR_PREMIOS"];
        private const string frmReconocimientos = "Reconocimientos";
        private const string frmModalReconocimientos = "ModalReconocimientos";

        [NoDirectAccess]
        public ActionResult Ranking()
        {
            return View("Ranking");
        }

        public ActionResult Busqueda()
        {
            return PartialView("Busqueda");
        }


        /// <summary>
        /// A null id opens the modal in create mode with defaults of visible and the current year.
        /// Any other id loads the stored record and shows it for editing.
        /// </summary>
        public ActionResult Modal(int? id)
        {
            var vm = new RankingVM();
            if (id == null)
            {
                vm.Titulo = "Alta Reconocimiento";
                vm.Modo = "ALTA";

                vm.Ranking.Visible = 1;
                vm.Ranking.Year = DateTime.Now.Year;
            }
            else
            {
                vm.Ranking = RankingBLL.GetRankingById(id);
                // The route id is written back onto the loaded DTO, so the hidden Id posted by the
                // form matches the requested record.
                vm.Ranking.Id = id.Value;
                vm.Titulo = "Edición Reconocimiento";
                vm.Modo = "EDICION";
            }
            return PartialView("ModalRanking", vm);
        }

        /// <summary>
        /// The action returns true only when the BLL reports more than zero affected rows. Zero
        /// rows and exceptions both fall through to the Danger alert and a false result. An
        /// exception also sets status 404.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult SetVisible(int id, int state)
        {
            var result = new RespuestaEstado<bool>(false);
            try
            {
                if (RankingBLL.SetVisible(id, state) > 0)
                {
                    Success(frmReconocimientos, "Cambio Realizado Con Éxito!");
                    result = new RespuestaEstado<bool>(true);
                    return Json(result);
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
            }

            Danger(frmReconocimientos, "Error Al Setear El Estado. Por Favor Vuelva a Intentar.");

            return Json(result);
        }

        /// <summary>
        /// The session user is passed to the BLL with the id. A delete that affects zero rows
        /// returns false without an alert. Only an exception queues the Danger message and sets
        /// 404.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult EliminarRankingById(int id)
        {
            var result = new RespuestaResultado<bool>(false);
            try
            {
                var usuario = ObtenerSesion();
                if (RankingBLL.EliminarRankingById(id, usuario.UserID) > 0)
                {
                    Success(frmReconocimientos, "El Registro Se Borró Con Éxito!");
                    result = new RespuestaResultado<bool>(true);

                    return Json(result);
                }
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Danger(frmReconocimientos, "El Registro No Se Logró Actualizar. Por Favor Vuelva A Intentar.");

                Response.StatusCode = 404;
            }

            return Json(result);
        }

        /// <summary>
        /// The action returns false whenever ModelState is invalid, an exception is logged, Modo is
        /// neither "ALTA" nor "EDICION", the BLL write affects nothing, or the image step fails.
        /// </summary>
        [CheckSession]
        [HttpPost]
        public JsonResult Guardar(RankingVM r)
        {
            var result = new RespuestaResultado<bool>(false);
            if (ModelState.IsValid)
            {
                try
                {
                    var usuario = ObtenerSesion();

                    // The slug is regenerated from Title_Es on every save, so editing the title
                    // also changes the slug.
                    r.Ranking.Slug = Tools.GenerarSlug(r.Ranking.Title_Es);

                    switch (r.Modo)
                    {
                        case "ALTA":
                            r.Ranking.UserUp = usuario.UserID;
                            r.Ranking.DateUp = DateTime.Now;

                            int id = RankingBLL.Insert(r.Ranking);

                            if (id > 0)
                            {
                                // The new id is assigned before the upload because the file name
                                // pattern embeds it. If the upload then fails, the inserted row
                                // stays in place and the response is still false.
                                r.Ranking.Id = id;

                                if (ProcesarArchivoUpload(r.Ranking))
                                {
                                    Success(frmModalReconocimientos, "Registro Agregado Con Éxito!");
                                    return Json(new RespuestaAlta<bool, int>(true, id));
                                }

                            }
                            break;
                        case "EDICION":
                            r.Ranking.UserEdition = usuario.UserID;
                            r.Ranking.DateEdition = DateTime.Now;

                            // After an update only the edition user and date are stamped. The
                            // upload step runs again and returns true when no new file was posted.
                            if (RankingBLL.Update(r.Ranking) > 0)
                            {
                                if (ProcesarArchivoUpload(r.Ranking))
                                {
                                    Success(frmModalReconocimientos, "Registro Actualizado Con Éxito!");
                                    result = new RespuestaResultado<bool>(true);

                                    return Json(result);
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Tools.GrabarErrorLog(ex);
                }
            }

            return Json(result);
        }

        public ActionResult LlenarAreas(string identif)
        {
            // Both combos use the base helper. The BLL query is passed as a lambda, so it runs
            // inside the helper with the given placeholder text.
            return LlenarBasicCombo(identif,
                                    "Seleccione un Área...",
                                    () => RankingBLL.LlenarComboAreas());
        }
        public ActionResult LlenarFechas(string identif)
        {
            return LlenarBasicCombo(identif,
                                    "Seleccione un Año...",
                                    () => RankingBLL.LlenarComboFechas());
        }
        [HttpPost]
        public JsonResult LlenarJSONGrilla(QRanking q)
        {
            IList<RankingBasicDTO> rankings = new List<RankingBasicDTO>();
            try
            {
                rankings = RankingBLL.ObtenerRankingsGrilla(q);
            }
            catch (Exception ex)
            {
                Tools.GrabarErrorLog(ex);
                Response.StatusCode = 404;
                Danger(frmReconocimientos, "Error En La Busqueda. Por Favor Intente Nuevamente.");
            }

            var returnGrilla = new RespuestaGrilla<IList<RankingBasicDTO>>(rankings);
            var result = Json(returnGrilla, JsonRequestBehavior.AllowGet);
            // The limit is raised to int.MaxValue so large result sets are not rejected by the
            // serializer's default maximum length.
            result.MaxJsonLength = int.MaxValue;

            return result;
        }

        public JsonResult GenerarExcelCompletoRanking(QRanking q)
        {
            return GenerarExcelCompleto(() => RankingBLL.GetDataTableCompletoByRanking(q),
                                            frmReconocimientos);
        }

        /// <summary>
        /// Returns true when no file was posted. For example, a stored name
        /// "Reconocimientos_12.png" is recorded as "Reconocimientos_12.jpg", and its resized copies
        /// go to "Reconocimientos_12_150.jpg", "…_300.jpg" and "…_640.jpg". The resize source is
        /// the original uploaded file.
        /// </summary>
        private bool ProcesarArchivoUpload(RankingAltaDTO r)
        {
            var webSizes = new List<int> { 150, 300, 640 };
            int quality = 75;
            int height = 0;

            if (r.ImageUpload != null)
            {
                var _nombreArchivo = SubirArchivo(r.ImageUpload, r.Id, "Reconocimientos_[id].[formato]", imgRuta);
                var jpgFile = System.IO.Path.ChangeExtension(_nombreArchivo, ".jpg");
                // An empty name from SubirArchivo counts as a failed upload. So does a
                // NormalizarPicture result of zero or less. In both cases no resizing is
                // attempted.
                if (_nombreArchivo == "" || RankingBLL.NormalizarPicture(r.Id, jpgFile) <= 0)
                {
                    Danger(frmModal, "Error en el alta de la imágen.");
                    return false;
                }

                // The loop stops at the first failed width. Copies already written for earlier
                // widths are left on disk.
                foreach (var width in webSizes)
                {
                    if (!ProcesarArchivoRedimension(new RedimensionData(imgRuta + _nombreArchivo,
                                                                        imgRuta + jpgFile.Insert(jpgFile.LastIndexOf('.'), "_" + width.ToString()),
                                                                        quality,
                                                                        width,
                                                                        height)))
                    {
                        Danger(frmModal, "Error en el alta de la redimensión.");
                        return false;
                    }
                }
            }
            return true;
        }

    }
}
