/*
 * Tests event editions end to end through the HTTP actions: creating with uploads, editing with
 * hidden file names, enabling, deleting, videos, contents, agenda items and extra contents. Every
 * fact first calls NuevaEdicion, which posts the form built by Edicion and then reads the new id
 * back from the grid through Fila, so later steps depend on that title lookup. Stored files are
 * checked on disk under Dir, in a folder named after the edition id. Lista reads the JSON arrays
 * returned by the list actions that Cliente.Filas is not used for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Xunit;

namespace BackendPortal.Tests
{
    public class EventoTests
    {
        /// <summary>
        /// Image bytes used as the upload value for picture fields here and in LandingCasosTests.
        /// </summary>
        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGM4YWQERww4OQAZdg4Rwnj2aQAAAABJRU5ErkJggg==");
        /// <summary>
        /// Each edition's files sit in a folder named by its id, so asserts build paths as Dir + id
        /// + file name; the trailing slash is needed for that concatenation.
        /// </summary>
        private const string Dir = "/var/lib/backendportal/Repositorio/Eventos/";

        /// <summary>
        /// GETs the url, blocks on .Result and parses the body as a JSON array of objects, one
        /// dictionary per row.
        /// </summary>
        private static List<Dictionary<string, object>> Lista(Cliente c, string url)
        {
            return new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(c.Get(url).Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// The English title is always the Spanish one plus " en". Extra fields in mas are appended
        /// after the defaults, so a key already in the defaults is sent twice rather than replaced.
        /// </summary>
        private static (string, object)[] Edicion(string modo, string titulo, params (string, object)[] mas)
        {
            return new[] { ("Modo", (object)modo), ("EdicionEvento.TituloEdicion", "Edición 1"), ("EdicionEvento.Title_es", titulo),
                ("EdicionEvento.Title_en", titulo + " en"), ("EdicionEvento.Fecha", "2026-05-10"), ("EdicionEvento.Hora", "18:00"),
                ("EdicionEvento.Autores", "1,2"), ("EdicionEvento.Content_es", "Hola"), ("EdicionEvento.Content_en", "Hello") }.Concat(mas).ToArray();
        }

        /// <summary>
        /// The id is found by Spanish title, so the save must succeed first; if no row matches,
        /// Fila returns null and indexing it throws.
        /// </summary>
        public static int NuevaEdicion(Cliente c, string titulo, params (string, object)[] mas)
        {
            Assert.Equal(true, c.Json("/Evento/GuardarEdicionEvento", Edicion("ALTA", titulo, mas))["response"]);
            return (int)Fila(c, titulo)["IdEdicionEvento"];
        }

        /// <summary>
        /// Matches Title_es exactly. Returns null when nothing matches, and SingleOrDefault throws
        /// if two rows share the title, which is why callers pass titles from Cliente.Unico.
        /// </summary>
        public static Dictionary<string, object> Fila(Cliente c, string titulo)
        {
            return c.Filas("/Evento/LlenarJSONGrillaEventoEdicion").SingleOrDefault(f => (string)f["Title_es"] == titulo);
        }

        [Fact]
        public void Edicion_AltaConArchivos_EdicionConservaLosOcultos_HabilitarBaja_YSinTituloSeRechaza()
        {
            var c = new Cliente();
            string evento = Cliente.Unico("Foro "), titulo = Cliente.Unico("Edición ");
            // NuevoEvento with TxtEvento creates the parent event in the same save, alongside the
            // picture, the footer, both calendars and the agenda PDF.
            int id = NuevaEdicion(c, titulo, ("EdicionEvento.NuevoEvento", "true"), ("EdicionEvento.TxtEvento", evento),
                ("EdicionEvento.PictureUpload", Png), ("EdicionEvento.ImgFooter", Png),
                ("EdicionEvento.FCalendario", ("cal.ics", new byte[] { 66 })), ("EdicionEvento.FCalendario_en", ("cal.ics", new byte[] { 66 })),
                ("EdicionEvento.ArchivoAgendaPDF", ("agenda.pdf", new byte[] { 37 })));
            var fila = Fila(c, titulo);
            // Stored names are rebuilt from the edition id, not from the uploaded names: for id 12
            // the picture becomes ImagenPrincipalEdicionEvento_12.jpg and the English calendar
            // CalendarioEventoEN_12.ics.
            Assert.Equal("ImagenPrincipalEdicionEvento_" + id + ".jpg", fila["Picture"]);
            Assert.Equal("CalendarioEventoEN_" + id + ".ics", fila["StrCalendarioEn"]);
            // The footer also gets a _640 webp variant inside the edition's own folder.
            Assert.True(File.Exists(Dir + id + "/ImagenFooterEdicionEvento_" + id + "_640.webp"));
            // The parent event created by the save is listed by the combo action.
            Assert.Contains(evento, c.Html("/Evento/LlenarComboEvento", ("identif", "x")));

            // The edit modal carries the stored agenda name as a value, which is what the edit
            // below sends back as ArchivoAgenda.
            Assert.Contains("value=\"Agenda_" + id + ".pdf\"", c.Html("/Evento/ModalEdicionEvento", ("IdEdicionEvento", id)));

            // EDICION: los nombres guardados vuelven en ocultos; el calendario en inglés enviado vacío se borra.
            Assert.Equal(true, c.Json("/Evento/GuardarEdicionEvento", Edicion("EDICION", titulo + "b", ("EdicionEvento.IdEdicionEvento", id),
                ("EdicionEvento.IdEvento", fila["IdEvento"]), ("EdicionEvento.PictureFooter", fila["PictureFooter"]),
                ("EdicionEvento.StrCalendario", fila["StrCalendario"]), ("EdicionEvento.ArchivoAgenda", fila["ArchivoAgenda"])))["response"]);
            fila = Fila(c, titulo + "b");
            // The footer name sent back as a hidden field is kept as the .jpg name with no new
            // upload.
            Assert.Equal("ImagenFooterEdicionEvento_" + id + ".jpg", fila["PictureFooter"]);
            Assert.Equal("Agenda_" + id + ".pdf", fila["ArchivoAgenda"]);
            Assert.Null(fila["StrCalendarioEn"]);

            // Habilitar recibe el estado actual y guarda el contrario.
            Assert.Equal(true, c.Json("/Evento/HabilitarEdicionEvento", ("IdEdicionEvento", id), ("Habilitado", "true"))["response"]);
            Assert.Equal(false, Fila(c, titulo + "b")["Habilitado"]);
            // Deleting twice: the second call finds nothing, returns false and leaves an alert for
            // the Home page.
            Assert.Equal(true, c.Json("/Evento/EliminarEdicionEvento", ("EdicionEventoId", id))["response"]);
            Assert.Null(Fila(c, titulo + "b"));
            Assert.Equal(false, c.Json("/Evento/EliminarEdicionEvento", ("EdicionEventoId", id))["response"]);
            Assert.Contains("Error al eliminar la edici", c.Alertas("Home"));
            // Saving in EDICION mode against the deleted id is also refused.
            Assert.Equal(false, c.Json("/Evento/GuardarEdicionEvento", Edicion("EDICION", titulo + "c", ("EdicionEvento.IdEdicionEvento", id),
                ("EdicionEvento.IdEvento", fila["IdEvento"])))["response"]);

            // The field is removed outright rather than blanked; the save is refused and the error
            // appears as a Modal alert.
            var sinTitulo = Edicion("ALTA", "").Where(x => x.Item1 != "EdicionEvento.Title_es").ToArray();
            Assert.Equal(false, c.Json("/Evento/GuardarEdicionEvento", sinTitulo)["response"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
        }

        [Fact]
        public void Video_SubirLeerYBorrar_UnaSolaVez()
        {
            var c = new Cliente();
            int id = NuevaEdicion(c, Cliente.Unico("Video "));
            // A fresh edition has no attachment, so data is null.
            Assert.Null(c.Json("/Evento/ObtenerAdjuntoEvento", ("IdEdicionEvento", id))["data"]);
            Assert.Equal(true, c.Json("/Evento/UploadVideoEvento", ("IdEdicionEvento", id), ("LinkUpload", ("charla.mp4", new byte[] { 1, 2 })))["response"]);
            // The original upload name comes back as NombreVideo.
            Assert.Equal("charla.mp4", ((Dictionary<string, object>)c.Json("/Evento/ObtenerAdjuntoEvento", ("IdEdicionEvento", id))["data"])["NombreVideo"]);
            Assert.Equal(true, c.Json("/Evento/EliminarVideoEvento", ("IdEdicionEvento", id))["response"]);
            // Deletion works once: the second call reports false and the attachment stays absent.
            Assert.Equal(false, c.Json("/Evento/EliminarVideoEvento", ("IdEdicionEvento", id))["response"]);
            Assert.Null(c.Json("/Evento/ObtenerAdjuntoEvento", ("IdEdicionEvento", id))["data"]);
        }

        [Fact]
        public void Contenidos_PorEdicionConOrigen_ParteMenorAUnoSeRechaza()
        {
            var c = new Cliente();
            // Two editions, so the content list for id must not pick up the one saved for otra.
            int id = NuevaEdicion(c, Cliente.Unico("Cont ")), otra = NuevaEdicion(c, Cliente.Unico("Cont "));
            // Origins come from a lookup list that contents reference by IdOrigenContenido.
            Assert.Contains(Lista(c, "/Evento/ObtenerContenidoOrigen"), o => (string)o["Origen"] == "Vimeo");
            // Part 2 is saved before part 1, so the ordered result below shows sorting by Parte
            // rather than insertion order.
            foreach (var (e, url, parte) in new[] { (id, "https://youtu.be/2", 2), (id, "https://youtu.be/1", 1), (otra, "https://vimeo.com/9", 1) })
                Assert.Equal(true, c.Json("/Evento/GuardarContenido", ("EventoContenido.EdicionEvento_id", e), ("EventoContenido.Url", url),
                    ("EventoContenido.IdOrigenContenido", 1), ("EventoContenido.Parte", parte))["response"]);
            // Parte 0 with no origin is refused and a fill-all-fields alert is left for the Evento
            // page.
            Assert.Equal(false, c.Json("/Evento/GuardarContenido", ("EventoContenido.EdicionEvento_id", id), ("EventoContenido.Url", "x"), ("EventoContenido.Parte", 0))["response"]);
            Assert.Contains("Debe rellenar todos los campos", c.Alertas("Evento"));

            var lista = Lista(c, "/Evento/ObtenerContenidos?idEventoEdicion=" + id);
            Assert.Equal(new[] { "https://youtu.be/1", "https://youtu.be/2" }, lista.Select(f => (string)f["Url"]));
            // The origin comes back as its resolved name, not as IdOrigenContenido 1.
            Assert.Equal("YouTube", lista[0]["Origen"]);
            // The response is ignored; only the next list shows the removal.
            c.Html("/Evento/BorrarContenido", ("idContenido", lista[0]["Id"]));
            Assert.Equal(new[] { "https://youtu.be/2" }, Lista(c, "/Evento/ObtenerContenidos?idEventoEdicion=" + id).Select(f => (string)f["Url"]));
        }

        [Fact]
        public void Agenda_AltaEdicionYBaja_SinFechaSeRechaza()
        {
            var c = new Cliente();
            int id = NuevaEdicion(c, Cliente.Unico("Agenda "));
            // Both items share the day, and Panel gets the later hour so it sorts second.
            foreach (var t in new[] { "Apertura", "Panel" })
                Assert.Equal(true, c.Json("/Evento/GuardarAgenda", ("Modo", "ALTA"), ("EventoAgenda.IdEdicionEvento", id), ("EventoAgenda.Fecha", "2026-05-10"),
                    ("EventoAgenda.Hora", t == "Panel" ? "10:00" : "09:00"), ("EventoAgenda.TituloEs", t), ("EventoAgenda.TituloEn", t), ("EventoAgenda.Idioma", "Ingles"))["response"]);
            // With no date or hour the ALTA fails and leaves an "Error de ALTA" alert.
            Assert.Equal(false, c.Json("/Evento/GuardarAgenda", ("Modo", "ALTA"), ("EventoAgenda.IdEdicionEvento", id), ("EventoAgenda.TituloEs", "x"))["response"]);
            Assert.Contains("Error de ALTA", c.Alertas("Evento"));

            // The edition id is passed under the idEvento name; rows come ordered by date and
            // hour.
            var filas = c.Filas("/Evento/ObtenerAgendas", ("idEvento", id));
            Assert.Equal(new[] { "Apertura", "Panel" }, filas.Select(f => (string)f["TituloEs"]));
            // filas[1] is Panel because of that order.
            int panel = (int)filas[1]["Id"];
            var vm = c.Json("/Evento/ObtenerAgenda", ("idAgenda", panel));
            Assert.Equal("2026-05-10", ((Dictionary<string, object>)vm["EventoAgenda"])["Fecha"]);
            // Moving Panel to the previous day and an earlier hour puts it first: the list becomes
            // Panel 2, Apertura.
            Assert.Equal(true, c.Json("/Evento/GuardarAgenda", ("Modo", "EDICION"), ("EventoAgenda.Id", panel), ("EventoAgenda.IdEdicionEvento", id),
                ("EventoAgenda.Fecha", "2026-05-09"), ("EventoAgenda.Hora", "08:00"), ("EventoAgenda.TituloEs", "Panel 2"), ("EventoAgenda.TituloEn", "Panel 2"))["response"]);
            Assert.Equal(new[] { "Panel 2", "Apertura" }, c.Filas("/Evento/ObtenerAgendas", ("idEvento", id)).Select(f => (string)f["TituloEs"]));
            // Only the Panel row is removed.
            Assert.Equal(true, c.Json("/Evento/BorrarAgenda", ("idAgenda", panel))["response"]);
        }

        [Fact]
        public void ContenidoExtra_ConImagenYVideo_SinUrlNiNombreSeRechaza()
        {
            var c = new Cliente();
            int id = NuevaEdicion(c, Cliente.Unico("Extra "));
            // The image type needs a file name and an upload; the video type below needs only
            // UrlVideo.
            Assert.Equal(true, c.Json("/Evento/GuardarContenidoExtra", ("EventoContenidoExtra.EdicionEvento_id", id), ("EventoContenidoExtra.TipoContenido", "imagen"),
                ("EventoContenidoExtra.NombreArchivoImagen", "foto.png"), ("EventoContenidoExtra.PictureUpload", Png))["response"]);
            Assert.Equal(true, c.Json("/Evento/GuardarContenidoExtra", ("EventoContenidoExtra.EdicionEvento_id", id), ("EventoContenidoExtra.TipoContenido", "video"),
                ("EventoContenidoExtra.UrlVideo", "https://youtu.be/x"))["response"]);
            // A video without UrlVideo fails with a "Modelo incorrecto" alert.
            Assert.Equal(false, c.Json("/Evento/GuardarContenidoExtra", ("EventoContenidoExtra.EdicionEvento_id", id), ("EventoContenidoExtra.TipoContenido", "video"))["response"]);
            Assert.Contains("Modelo incorrecto", c.Alertas("Evento"));

            var extras = Lista(c, "/Evento/ObtenerContenidoExtra?idEvento=" + id);
            Assert.Equal(2, extras.Count);
            // extras[0] is taken as the image, so the list must keep save order.
            int img = (int)extras[0]["Id"];
            // The stored image is renamed after the new extra's id, ContenidoExtra_<id>.jpg, and a
            // _300 jpg variant lands in the edition's folder.
            Assert.Equal("ContenidoExtra_" + img + ".jpg", extras[0]["ArchivoImagen"]);
            Assert.True(File.Exists(Dir + id + "/ContenidoExtra_" + img + "_300.jpg"));
            Assert.Equal(true, c.Json("/Evento/EliminarContenidoExtra", ("idContenidoExtra", img))["response"]);
            // After removing the image, only the video row remains.
            Assert.Equal("video", Lista(c, "/Evento/ObtenerContenidoExtra?idEvento=" + id).Single()["TipoContenido"]);
        }
    }
}
