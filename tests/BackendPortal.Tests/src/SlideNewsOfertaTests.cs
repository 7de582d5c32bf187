/*
 * Drives the slide, news and job-offer admin endpoints through Cliente. Each test creates a row
 * with a unique title, finds it in the grid JSON, edits it, checks that a bad save is rejected
 * with its alert, then deletes the row and checks that a second delete fails. The controllers
 * report their outcome under different keys: respuesta or result for slides, success for the
 * others. Their enable actions read habilitado differently: news takes the new state, while offers
 * take the current state and store the opposite.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace BackendPortal.Tests
{
    public class SlideNewsOfertaTests
    {
        /// <summary>
        /// Public static so other test classes can reuse it. It only has to be an image the slide
        /// controller can read, since the test checks the files it produces.
        /// </summary>
        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAgAAAACCAIAAADq9gq6AAAAEUlEQVR4nGPgqjiBFTHgkgAA+AEUofEhfrEAAAAASUVORK5CYII=");

        [Fact]
        public void Slide_AltaConImagenRedimensionada_EdicionYBaja()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Slide ");
            Assert.Contains("value=\"PiePagina\"", c.Html("/Slide/LlenarSecciones", ("identif", "slide.section_name")));
            // Slide saves report their outcome under respuesta, not success.
            Assert.Equal(true, c.Json("/Slide/GuardarSlide", ("modo", "ALTA"), ("slide.Orden", 2), ("slide.section_name", "Home"),
                ("slide.title_es", titulo), ("slide.imageUpload", Png))["respuesta"]);
            Assert.Contains("Alta de slide exitosa.", c.Alertas("Modal"));
            var fila = c.Filas("/Slide/LlenarJSONGrillaSlide").Single(f => (string)f["title_es"] == titulo);
            int id = (int)fila["id"];
            // The stored name is Slide_{id}.jpg even though a PNG was uploaded (id 7 gives
            // Slide_7.jpg). The WebP renditions use the same base name with the width appended.
            Assert.Equal("Slide_" + id + ".jpg", fila["image"]);
            foreach (int ancho in new[] { 480, 1900 })
                Assert.True(File.Exists("/var/lib/backendportal/Repositorio/Slides/Slide_" + id + "_" + ancho + ".webp"));

            Assert.Contains("Slide_" + id + ".jpg", c.Html("/Slide/ModalSlide", ("idSlide", id)));
            // The edit sends the current image name back with no upload, and that name must stay
            // unchanged.
            Assert.Equal(true, c.Json("/Slide/GuardarSlide", ("modo", "EDICION"), ("slide.id", id), ("slide.Orden", 5),
                ("slide.section_name", "PiePagina"), ("slide.title_es", titulo), ("slide.image", "Slide_" + id + ".jpg"))["respuesta"]);
            fila = c.Filas("/Slide/LlenarJSONGrillaSlide").Single(f => (int)f["id"] == id);
            Assert.Equal("PiePagina", fila["section_name"]);
            Assert.Equal(5, fila["Orden"]);
            Assert.Equal("Slide_" + id + ".jpg", fila["image"]);

            // Sin sección el modelo no es válido: nada se guarda y la alerta va al modal.
            Assert.Equal(false, c.Json("/Slide/GuardarSlide", ("modo", "ALTA"), ("slide.Orden", 1), ("slide.title_es", titulo + "x"))["respuesta"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            Assert.DoesNotContain(c.Filas("/Slide/LlenarJSONGrillaSlide"), f => (string)f["title_es"] == titulo + "x");

            // Slide deletes report their outcome under result. Deleting the same id again returns
            // false and raises an alert on the Slide page.
            Assert.Equal(true, c.Json("/Slide/EliminarSlide", ("idSlide", id))["result"]);
            Assert.DoesNotContain(c.Filas("/Slide/LlenarJSONGrillaSlide"), f => (int)f["id"] == id);
            Assert.Equal(false, c.Json("/Slide/EliminarSlide", ("idSlide", id))["result"]);
            Assert.Contains("Error al borrar el slide.", c.Alertas("Slide"));
        }

        [Fact]
        public void TordevikNews_AltaEdicionHabilitarYBaja()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("TN ");
            // Casting the first value to object makes the whole array (string, object)[], so the
            // ints and strings that follow are boxed to fit.
            var campos = new[] { ("modo", (object)"ALTA"), ("tordevikNews.nro", 7), ("tordevikNews.date", "2024-03-05"),
                ("tordevikNews.title_es", titulo), ("tordevikNews.link_es", "http://x/es"), ("tordevikNews.link_en", "http://x/en") };
            Assert.Equal(true, c.Json("/TordevikNews/Guardar", campos)["success"]);
            var fila = c.Filas("/TordevikNews/LlenarJSONGrillaTordevikNews").Single(f => (string)f["title_es"] == titulo);
            int id = (int)fila["id"];
            // The date comes back as a yyyy-MM-dd string, and new entries start enabled.
            Assert.Equal("2024-03-05", fila["date"]);
            Assert.Equal(true, fila["Habilitado"]);
            Assert.Contains("http://x/en", c.Html("/TordevikNews/ModalTordevikNews", ("idTordevikNews", id)));

            campos[0] = ("modo", "EDICION");
            campos[1] = ("tordevikNews.nro", 8);
            // The ALTA set has no id, so it is appended with Concat. That builds a new array and
            // leaves campos itself without an id.
            Assert.Equal(true, c.Json("/TordevikNews/Guardar", campos.Concat(new[] { ("tordevikNews.id", (object)id) }).ToArray())["success"]);
            Assert.Equal(8, c.Filas("/TordevikNews/LlenarJSONGrillaTordevikNews").Single(f => (int)f["id"] == id)["nro"]);

            c.Get("/TordevikNews/HabilitarTordevikNews?id=" + id + "&habilitado=0"); // un enlace (GET) no cambia el estado
            Assert.Equal(true, c.Filas("/TordevikNews/LlenarJSONGrillaTordevikNews").Single(f => (int)f["id"] == id)["Habilitado"]);
            // habilitado es el estado nuevo.
            Assert.Equal(true, c.Json("/TordevikNews/HabilitarTordevikNews", ("id", id), ("habilitado", 0))["success"]);
            Assert.Contains("Deshabilitado.", c.Alertas("TordevikNews"));
            Assert.Equal(false, c.Filas("/TordevikNews/LlenarJSONGrillaTordevikNews").Single(f => (int)f["id"] == id)["Habilitado"]);

            // El número debe ser mayor a 0.
            campos[1] = ("tordevikNews.nro", 0);
            // campos still says EDICION here and still has no id; the rejection is reported as a
            // form-data error.
            Assert.Equal(false, c.Json("/TordevikNews/Guardar", campos)["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));

            Assert.Equal(true, c.Json("/TordevikNews/EliminarTordevikNews", ("id", id))["success"]);
            Assert.DoesNotContain(c.Filas("/TordevikNews/LlenarJSONGrillaTordevikNews"), f => (int)f["id"] == id);
            // A second delete of the same id returns false.
            Assert.Equal(false, c.Json("/TordevikNews/EliminarTordevikNews", ("id", id))["success"]);
        }

        [Fact]
        public void OfertaLaboral_AltaEdicionHabilitarYBaja_FechaBajaNoAnteriorAAlta()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Oferta ");
            // A FechaBaja equal to FechaAlta is accepted, so only a strictly earlier end date is
            // rejected.
            Assert.Equal(true, c.Json("/OfertaLaboral/GuardarOferta", ("Modo", "ALTA"), ("OfertaLaboral.Titulo_ES", titulo),
                ("OfertaLaboral.FechaAlta", "2024-05-01"), ("OfertaLaboral.FechaBaja", "2024-05-01"))["success"]);
            var fila = c.Filas("/OfertaLaboral/LlenarJSONGrillaOfertaLaboral").Single(f => (string)f["Titulo_ES"] == titulo);
            int id = (int)fila["IdOferta"];
            Assert.Equal(true, fila["Habilitado"]);
            // The modal renders dates as yyyy-MM-dd field values.
            Assert.Contains("value=\"2024-05-01\"", c.Html("/OfertaLaboral/ModalOfertaLaboral", ("IdOferta", id)));

            // Fecha baja anterior a la de alta: rechazada en alta y en edición, con la alerta en el modal.
            Assert.Equal(false, c.Json("/OfertaLaboral/GuardarOferta", ("Modo", "ALTA"), ("OfertaLaboral.Titulo_ES", titulo),
                ("OfertaLaboral.FechaAlta", "2024-05-02"), ("OfertaLaboral.FechaBaja", "2024-05-01"))["success"]);
            Assert.Contains("El campo Fecha Baja no puede ser menor a Fecha Alta.", c.Alertas("Modal"));
            Assert.Equal(false, c.Json("/OfertaLaboral/GuardarOferta", ("Modo", "EDICION"), ("OfertaLaboral.IdOferta", id),
                ("OfertaLaboral.Titulo_ES", titulo), ("OfertaLaboral.FechaAlta", "2024-05-02"), ("OfertaLaboral.FechaBaja", "2024-04-01"))["success"]);
            // Exactly one row still has this title, so neither rejected save added a row.
            Assert.Single(c.Filas("/OfertaLaboral/LlenarJSONGrillaOfertaLaboral"), f => (string)f["Titulo_ES"] == titulo);

            // Sin fecha de baja se acepta.
            Assert.Equal(true, c.Json("/OfertaLaboral/GuardarOferta", ("Modo", "EDICION"), ("OfertaLaboral.IdOferta", id),
                ("OfertaLaboral.Titulo_ES", titulo), ("OfertaLaboral.Titulo_EN", "Offer"), ("OfertaLaboral.FechaAlta", "2024-05-02"))["success"]);
            fila = c.Filas("/OfertaLaboral/LlenarJSONGrillaOfertaLaboral").Single(f => (int)f["IdOferta"] == id);
            Assert.Equal("Offer", fila["Titulo_EN"]);
            Assert.Null(fila["FechaBaja"]);

            // Se envía el estado actual y se guarda el contrario.
            Assert.Equal(true, c.Json("/OfertaLaboral/HabilitarOferta", ("IdOferta", id), ("Habilitado", "true"))["success"]);
            Assert.Equal(false, c.Filas("/OfertaLaboral/LlenarJSONGrillaOfertaLaboral").Single(f => (int)f["IdOferta"] == id)["Habilitado"]);
            // Sending false enables the offer again, and the alert says Habilitado.
            Assert.Equal(true, c.Json("/OfertaLaboral/HabilitarOferta", ("IdOferta", id), ("Habilitado", "false"))["success"]);
            Assert.Contains("Habilitado.", c.Alertas("OfertaLaboral"));

            Assert.Equal(true, c.Json("/OfertaLaboral/EliminarOferta", ("IdOferta", id))["success"]);
            Assert.DoesNotContain(c.Filas("/OfertaLaboral/LlenarJSONGrillaOfertaLaboral"), f => (int)f["IdOferta"] == id);
            // A second delete of the same id returns false.
            Assert.Equal(false, c.Json("/OfertaLaboral/EliminarOferta", ("IdOferta", id))["success"]);
        }
    }
}
