/*
 * Exercises landing pages and case studies through their save, grid, modal, enable and delete
 * actions, plus the app-pinning rule shared with event editions. Landing and Caso build complete
 * forms in ALTA or EDICION mode with extra fields appended, and Fila finds a grid row by exact
 * Spanish title. Stored file names are rebuilt from the new id plus language and upload extension,
 * and images get resized variants in a folder per id. Each modal shows a public link whose id goes
 * through Tools.Encrypt with a fixed key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BackendPortal.Tests
{
    public class LandingCasosTests
    {
        /// <summary>
        /// Destacado is sent as 1; extras go after the defaults, so a repeated key is sent twice.
        /// </summary>
        private static (string, object)[] Landing(string modo, string titulo, params (string, object)[] mas)
        {
            return new[] { ("Modo", (object)modo), ("Landing.Title_es", titulo), ("Landing.Title_en", titulo + " en"), ("Landing.Pub_date", "2026-04-01"),
                ("Landing.Autores", "1"), ("Landing.Content_es", "Texto"), ("Landing.Content_en", "Text"), ("Landing.Destacado", 1) }.Concat(mas).ToArray();
        }

        /// <summary>
        /// Each of the seven section names gets an _es and an _en field holding the name plus the
        /// language, e.g. Caso.Challenge_Title_es = "Challenge_Title es".
        /// </summary>
        private static (string, object)[] Caso(string modo, string titulo, params (string, object)[] mas)
        {
            var campos = new List<(string, object)> { ("Modo", modo), ("Caso.Title_es", titulo), ("Caso.Title_en", titulo + " en"),
                ("Caso.Pub_date", "2026-03-01"), ("Caso.Autores", "1,2"), ("Caso.Destacado", 0), ("Caso.Priorizar", 0) };
            foreach (var p in new[] { "Content", "Challenge_Title", "Challenge_Content", "Solution_Title", "Solution_Content", "Result_Title", "Result_Content" })
                campos.AddRange(new[] { ("Caso." + p + "_es", (object)(p + " es")), ("Caso." + p + "_en", (object)(p + " en")) });
            return campos.Concat(mas).ToArray();
        }

        /// <summary>
        /// Returns null if no row matches and throws if two rows share the title.
        /// </summary>
        private static Dictionary<string, object> Fila(Cliente c, string url, string titulo)
        {
            return c.Filas(url).SingleOrDefault(f => (string)f["Title_es"] == titulo);
        }

        [Fact]
        public void Landing_AltaConCampaniaImagenYAdjuntos_EdicionHabilitarBaja_YSinAutoresSeRechaza()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Landing "), campania = Cliente.Unico("Campania ");
            const string grilla = "/LandingPage/LlenarJSONGrillaLandingPage";
            // NuevaCampania with TxtCampania creates the campaign in the same save.
            Assert.Equal(true, c.Json("/LandingPage/GuardarLandingPage", Landing("ALTA", titulo, ("Landing.NuevaCampania", "true"), ("Landing.TxtCampania", campania),
                ("Landing.PictureUpload", EventoTests.Png), ("Landing.FileUpload_es", ("guia.pdf", new byte[] { 37 })), ("Landing.FileUpload_en", ("guide.pdf", new byte[] { 37 }))))["success"]);
            var fila = Fila(c, grilla, titulo);
            int id = (int)fila["IdLanding"];
            // Attachment names come from id, language and upload extension; the image is stored as
            // .jpg and a _1000 jpg variant is written under the landing's folder.
            Assert.Equal("LandingPageAdjunto_" + id + "_en.pdf", fila["File_en"]);
            Assert.Equal("LandingPageImage_" + id + ".jpg", fila["Picture"]);
            Assert.True(File.Exists("/var/lib/backendportal/Repositorio/LandingPages/" + id + "/LandingPageImage_" + id + "_1000.jpg"));
            // Bounded by > and < so the campaign must be an option's whole text, not part of other
            // markup.
            Assert.Contains(">" + campania + "<", c.Html("/LandingPage/LlenarComboCampania", ("identif", "Landing.Campania")));
            // The modal's public link must carry the id encrypted by Tools.Encrypt with the same
            // key.
            Assert.Contains("/Dossier/?id=" + BackendPortal.Controllers.Tools.Encrypt(id.ToString(), "portalweb"), c.Html("/LandingPage/ModalLandingPage", ("IdLanding", id)));

            // The edit sends the stored campaign and file names back with no new uploads; the
            // picture, sent nowhere, must still keep its name.
            Assert.Equal(true, c.Json("/LandingPage/GuardarLandingPage", Landing("EDICION", titulo + "b", ("Landing.IdLanding", id), ("Landing.Campania", fila["Campania"]),
                ("Landing.File_es", fila["File_es"]), ("Landing.File_en", fila["File_en"])))["success"]);
            fila = Fila(c, grilla, titulo + "b");
            Assert.Equal("LandingPageAdjunto_" + id + "_es.pdf", fila["File_es"]);
            Assert.Equal("LandingPageImage_" + id + ".jpg", fila["Picture"]);

            // Habilitar recibe el estado actual: 1 deja la landing oculta.
            Assert.Equal(true, c.Json("/LandingPage/Habilitar", ("idLanding", id), ("Visible", 1))["success"]);
            // Visible comes back as the integer 0, not a bool.
            Assert.Equal(0, Fila(c, grilla, titulo + "b")["Visible"]);
            Assert.Equal(true, c.Json("/LandingPage/Eliminar", ("idLanding", id))["success"]);
            Assert.Null(Fila(c, grilla, titulo + "b"));

            // Without Autores the save fails and nothing is stored under the new title.
            Assert.Equal(false, c.Json("/LandingPage/GuardarLandingPage", Landing("ALTA", titulo + "c").Where(x => x.Item1 != "Landing.Autores").ToArray())["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            Assert.Null(Fila(c, grilla, titulo + "c"));
        }

        [Fact]
        public void FijarEnApp_DejaUnSoloContenidoFijado_EntreEventosYLandings()
        {
            var c = new Cliente();
            string evento = Cliente.Unico("Fijado "), landing = Cliente.Unico("Fijada ");
            // The event edition is saved pinned first and is checked to be pinned.
            EventoTests.NuevaEdicion(c, evento, ("EdicionEvento.FijarApp", "true"));
            Assert.Equal(true, EventoTests.Fila(c, evento)["FijarApp"]);
            Assert.Equal(true, c.Json("/LandingPage/GuardarLandingPage", Landing("ALTA", landing, ("Landing.FijarApp", "true")))["success"]);
            Assert.Equal(true, Fila(c, "/LandingPage/LlenarJSONGrillaLandingPage", landing)["FijarApp"]);
            // Pinning the landing unpins the earlier event edition.
            Assert.Equal(false, EventoTests.Fila(c, evento)["FijarApp"]);
        }

        [Fact]
        public void Caso_AltaConImagenYAdjuntos_EdicionHabilitarYBaja()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Caso ");
            const string grilla = "/CasosDeEstudio/LlenarJSONGrillaCasosDeEstudio";
            // The English attachment is a .docx, and its stored name keeps that extension.
            Assert.Equal(true, c.Json("/CasosDeEstudio/GuardarCasoDeEstudio", Caso("ALTA", titulo, ("Caso.PictureUpload", EventoTests.Png),
                ("Caso.FileUpload_es", ("caso.pdf", new byte[] { 37 })), ("Caso.FileUpload_en", ("case.docx", new byte[] { 37 }))))["success"]);
            var fila = Fila(c, grilla, titulo);
            int id = (int)fila["IdCaso"];
            Assert.Equal("CasoDeEstudioAdjunto_" + id + "_en.docx", fila["File_en"]);
            // Case images get a _300 webp variant in the case's folder.
            Assert.True(File.Exists("/var/lib/backendportal/Repositorio/CasosDeEstudio/" + id + "/CasoDeEstudioImage_" + id + "_300.webp"));
            Assert.Contains("/Case/?id=" + BackendPortal.Controllers.Tools.Encrypt(id.ToString(), "portalweb"), c.Html("/CasosDeEstudio/ModalCasoDeEstudio", ("IdCasoEstudio", id)));

            // A new Spanish upload replaces the file but keeps the id-based name; the English name
            // is sent back unchanged.
            Assert.Equal(true, c.Json("/CasosDeEstudio/GuardarCasoDeEstudio", Caso("EDICION", titulo + "b", ("Caso.IdCaso", id), ("Caso.File_es", fila["File_es"]),
                ("Caso.File_en", fila["File_en"]), ("Caso.FileUpload_es", ("nuevo.pdf", new byte[] { 38 }))))["success"]);
            fila = Fila(c, grilla, titulo + "b");
            Assert.Equal("CasoDeEstudioAdjunto_" + id + "_es.pdf", fila["File_es"]);

            // As with landings, Visible 1 is the current state, so the save hides the case.
            Assert.Equal(true, c.Json("/CasosDeEstudio/Habilitar", ("idCasoEstudio", id), ("Visible", 1))["success"]);
            Assert.Equal(0, Fila(c, grilla, titulo + "b")["Visible"]);
            Assert.Equal(true, c.Json("/CasosDeEstudio/Eliminar", ("idCasoEstudio", id))["success"]);
            Assert.Null(Fila(c, grilla, titulo + "b"));
        }

        [Fact]
        public void Caso_AltaSinLosDosAdjuntos_EsExitosa()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Caso ");
            // Only the Spanish attachment is sent; the save still succeeds with a success alert.
            Assert.Equal(true, c.Json("/CasosDeEstudio/GuardarCasoDeEstudio", Caso("ALTA", titulo, ("Caso.FileUpload_es", ("caso.pdf", new byte[] { 37 }))))["success"]);
            Assert.Contains("El alta del caso de estudio fué exitoso.", c.Alertas("Modal"));
            Assert.StartsWith("CasoDeEstudioAdjunto_", (string)Fila(c, "/CasosDeEstudio/LlenarJSONGrillaCasosDeEstudio", titulo)["File_es"]);
        }
    }
}
