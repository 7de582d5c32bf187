/*
 * Exercises podcasts, their episodes and newsletters against the served application. Podcast
 * listing and episode actions are GET endpoints returning {data:[...]}, read with GetHtml and
 * GetFilas. Saves and newsletter grids go through Cliente. NuevoPodcast creates a podcast and
 * returns its id by looking it up by title, and the episode test builds on two such podcasts. Each
 * test walks one record from creation to deletion, then shows that a deleted record is refused by
 * the later actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Xunit;

namespace BackendPortal.Tests
{
    public class PodcastNewslettersTests
    {
        /// <summary>
        /// Resized images are checked on this local path, so the tests need the application's
        /// repository directory on the same filesystem.
        /// </summary>
        const string Repo = "/var/lib/backendportal/Repositorio/";
        /// <summary>
        /// Fixed PNG bytes sent as upload content in podcast, episode and newsletter saves.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAIAAABxZ0isAAAAEUlEQVR42mM4YWSEFTEMpAQAmGY4QcI/KhYAAAAASUVORK5CYII=");

        /// <summary>Las acciones [HttpGet] del podcast: filas de {data:[...]}.</summary>
        static string GetHtml(Cliente c, string url)
        {
            return c.Get(url).Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Parses the JSON body and casts each element of its data array to a row dictionary; a
        /// body without data throws.
        /// </summary>
        static List<Dictionary<string, object>> GetFilas(Cliente c, string url)
        {
            var j = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(GetHtml(c, url));
            return ((ArrayList)j["data"]).Cast<Dictionary<string, object>>().ToList();
        }

        static Dictionary<string, object> PodcastPorTitulo(Cliente c, string titulo)
        {
            // Returns null when no podcast has that Spanish title; SingleOrDefault throws on
            // duplicates.
            return GetFilas(c, "/Podcast/CargarTabla").SingleOrDefault(f => (string)f["Titulo_es"] == titulo);
        }

        /// <summary>
        /// Podcast saves report through Resultado rather than success. Picture is always sent as
        /// "tapa.png"; with conImagen the upload replaces it with Podcast_{id}.jpg, and without it
        /// the given name is kept.
        /// </summary>
        static int NuevoPodcast(Cliente c, string titulo, bool conImagen)
        {
            var campos = new List<(string, object)> { ("Modo", "ALTA"), ("Podcast.Titulo_es", titulo), ("Podcast.Titulo_en", titulo + " en"),
                ("Podcast.Picture", "tapa.png"), ("Podcast.MetaTitle_es", "Meta " + titulo) };
            if (conImagen) campos.Add(("Podcast.PictureUpload", Png));
            Assert.Equal(true, c.Json("/Podcast/GuardarPodcast", campos.ToArray())["Resultado"]);
            return (int)PodcastPorTitulo(c, titulo)["Id"];
        }

        [Fact]
        public void Podcast_AltaConImagen_Edicion_HabilitarYEliminar()
        {
            var c = new Cliente();
            string t1 = Cliente.Unico("Pod "), t2 = Cliente.Unico("Pod ");
            int id1 = NuevoPodcast(c, t1, true), id2 = NuevoPodcast(c, t2, false);
            Assert.Equal("Podcast_" + id1 + ".jpg", PodcastPorTitulo(c, t1)["Picture"]);
            Assert.True(File.Exists(Repo + "Podcasts/Podcast_" + id1 + "_300.jpg") && File.Exists(Repo + "Podcasts/Podcast_" + id1 + "_1000.webp"));
            Assert.Equal("tapa.png", PodcastPorTitulo(c, t2)["Picture"]);

            string modal = c.Html("/Podcast/ModalPodcast", ("idPodcast", id2));
            Assert.Contains("EDICION", modal);
            Assert.Contains("Meta " + t2, modal);
            Assert.Contains("Nuevo Podcast", c.Html("/Podcast/ModalPodcast"));

            // The edit omits MetaTitle and the upload and keeps the Id, so the same record must
            // appear under its new title.
            Assert.Equal(true, c.Json("/Podcast/GuardarPodcast", ("Modo", "EDICION"), ("Podcast.Id", id2), ("Podcast.Titulo_es", t2 + " Ed"),
                ("Podcast.Titulo_en", "en"), ("Podcast.Picture", "tapa.png"))["Resultado"]);
            var editado = PodcastPorTitulo(c, t2 + " Ed");
            // Expected slug: the title 'Pod A Ed' gives 'pod-a-ed', lowered with spaces as
            // hyphens.
            Assert.Equal((t2 + "-ed").ToLowerInvariant().Replace(' ', '-'), editado["Slug"]);
            Assert.Equal(id2, editado["Id"]);

            // An empty Spanish title fails validation and leaves the form-data alert under the
            // Modal key.
            Assert.Equal(false, c.Json("/Podcast/GuardarPodcast", ("Modo", "ALTA"), ("Podcast.Titulo_es", ""), ("Podcast.Titulo_en", "x"), ("Podcast.Picture", "x.png"))["Resultado"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));

            // Visibility goes as the strings "true"/"false" and comes back as the boolean Visible.
            Assert.Equal(true, c.Json("/Podcast/Habilitar", ("id", id1), ("visible", "true"))["Resultado"]);
            Assert.Equal(true, PodcastPorTitulo(c, t1)["Visible"]);
            Assert.Equal(true, c.Json("/Podcast/Habilitar", ("id", id1), ("visible", "false"))["Resultado"]);
            Assert.Equal(false, PodcastPorTitulo(c, t1)["Visible"]);

            Assert.Equal(true, c.Json("/Podcast/Eliminar", ("id", id1))["Resultado"]);
            Assert.Null(PodcastPorTitulo(c, t1));
            // Un podcast borrado ya no se habilita ni se vuelve a borrar: los procedimientos filtran por Activo.
            Assert.Equal(false, c.Json("/Podcast/Habilitar", ("id", id1), ("visible", "true"))["Resultado"]);
            Assert.Contains("Error al habilitar/desabilitar el podcast.", c.Alertas("Podcast"));
            Assert.Equal(false, c.Json("/Podcast/Eliminar", ("id", id1))["Resultado"]);
            Assert.Equal(false, c.Json("/Podcast/GuardarPodcast", ("Modo", "EDICION"), ("Podcast.Id", id1), ("Podcast.Titulo_es", t1),
                ("Podcast.Titulo_en", "en"), ("Podcast.Picture", "x.png"))["Resultado"]);
        }

        [Fact]
        public void Podcast_SinOrigen_VaAlLogin()
        {
            var c = new Cliente();
            // Without the origin option both GET actions end on the login page; the final request
            // URI is checked, not the status.
            Assert.EndsWith("/Home/Login", c.Get("/Podcast/CargarTabla", conOrigen: false).RequestMessage.RequestUri.AbsolutePath);
            Assert.EndsWith("/Home/Login", c.Get("/Podcast/ModalEpisodio?id=1&accion=Alta", conOrigen: false).RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void Episodios_AltaEdicionYBaja_SoloDeSuPodcast()
        {
            var c = new Cliente();
            // A second podcast gets an episode too, so the listing below shows that episodes are
            // scoped to their podcast.
            int pod = NuevoPodcast(c, Cliente.Unico("PodEp "), false), otro = NuevoPodcast(c, Cliente.Unico("PodEp "), false);
            // The Alta modal must carry the mode and the owning podcast id as hidden values.
            string alta = GetHtml(c, "/Podcast/ModalEpisodio?id=" + pod + "&accion=Alta");
            Assert.Contains("value=\"Alta\"", alta);
            Assert.Contains("name=\"Episodio.PodcastId\" value=\"" + pod + "\"", alta);

            // Episode form builder: Modo sits at index 0 and SpotifyLink at index 7, both replaced
            // by index below. numero sets the number, the day digit of Fecha (2 gives day 02) and
            // Duracion (2 gives 32).
            Func<int, int, string, (string, object)[]> episodio = (podcast, numero, titulo) => new (string, object)[] { ("Modo", "Alta"),
                ("Episodio.PodcastId", podcast), ("Episodio.Numero", numero), ("Episodio.Titulo_es", titulo), ("Episodio.Titulo_en", titulo + " en"),
                ("Episodio.Fecha", "2026-03-0" + numero), ("Episodio.Duracion", 30 + numero), ("Episodio.SpotifyLink", "https://sp/" + numero) };
            // Dos is saved before Uno, with areas 1 and 2 and author 2; Uno carries the image.
            Assert.Equal(true, c.Json("/Podcast/GuardarEpisodio", episodio(pod, 2, "Dos").Concat(new[] { ("Episodio.AreasPracticas", (object)"1,2"), ("Episodio.Autores", "2") }).ToArray())["Resultado"]);
            Assert.Equal(true, c.Json("/Podcast/GuardarEpisodio", episodio(pod, 1, "Uno").Concat(new[] { ("Episodio.PictureUpload", (object)Png) }).ToArray())["Resultado"]);
            Assert.Equal(true, c.Json("/Podcast/GuardarEpisodio", episodio(otro, 1, "Otro"))["Resultado"]);

            var filas = GetFilas(c, "/Podcast/ObtenerEpisodios?idPodcast=" + pod);
            // Uno comes first although saved second, so episodes are ordered by number or its
            // matching date, not by insertion; the other podcast's episode is absent.
            Assert.Equal(new[] { "Uno", "Dos" }, filas.Select(f => (string)f["Titulo_es"]));
            int uno = (int)filas[0]["Id"], dos = (int)filas[1]["Id"];
            Assert.Equal("Episodio_" + uno + ".jpg", filas[0]["Picture"]);
            Assert.True(File.Exists(Repo + "Podcasts/Episodio_" + uno + "_640.jpg"));
            Assert.Equal("2026-03-02", filas[1]["Fecha"]);
            Assert.Equal("1,2", filas[1]["AreasPracticas"]);
            Assert.Equal("2", filas[1]["Autores"]);

            string edicion = GetHtml(c, "/Podcast/ModalEpisodio?id=" + dos + "&accion=Editar");
            Assert.Contains("value=\"Editar\"", edicion);
            Assert.Contains("data-valor=\"1,2\"", edicion);
            var cambios = episodio(pod, 2, "Dos bis").Concat(new[] { ("Episodio.Id", (object)dos), ("Episodio.AreasPracticas", "2"), ("Episodio.ITunesLink", "https://it/2") }).ToArray();
            cambios[0] = ("Modo", "Editar");
            Assert.Equal(true, c.Json("/Podcast/GuardarEpisodio", cambios)["Resultado"]);
            var editado = GetFilas(c, "/Podcast/ObtenerEpisodios?idPodcast=" + pod).Single(f => (int)f["Id"] == dos);
            Assert.Equal("Dos bis", editado["Titulo_es"]);
            Assert.Equal("2", editado["AreasPracticas"]);
            Assert.Equal("https://it/2", editado["ITunesLink"]);

            var sinLinks = episodio(pod, 3, "Tres");
            // Index 7 is SpotifyLink; a blank value with no other link is rejected with the link
            // alert.
            sinLinks[7] = ("Episodio.SpotifyLink", " ");
            Assert.Equal(false, c.Json("/Podcast/GuardarEpisodio", sinLinks)["Resultado"]);
            Assert.Contains("Debes ingresar al menos un link", c.Alertas("Podcast"));
            // Number 0, which also makes the day 00, is rejected; the count staying at 2 shows
            // that neither failed save created an episode.
            Assert.Equal(false, c.Json("/Podcast/GuardarEpisodio", episodio(pod, 0, "Cero"))["Resultado"]);
            Assert.Equal(2, GetFilas(c, "/Podcast/ObtenerEpisodios?idPodcast=" + pod).Count);

            Assert.Equal(true, c.Json("/Podcast/EliminarEpisodio", ("idEpisodio", uno))["Resultado"]);
            Assert.Equal(new[] { dos }, GetFilas(c, "/Podcast/ObtenerEpisodios?idPodcast=" + pod).Select(f => (int)f["Id"]));
            // A second delete of the same episode fails and leaves its alert under Podcast.
            Assert.Equal(false, c.Json("/Podcast/EliminarEpisodio", ("idEpisodio", uno))["Resultado"]);
            Assert.Contains("No se pudo eliminar el episodio", c.Alertas("Podcast"));
        }

        static Dictionary<string, object> NewsletterPorTitulo(Cliente c, string titulo)
        {
            // Newsletter rows come through Cliente.Filas and are matched on Title.
            return c.Filas("/Newsletters/LlenarJSONGrilla").SingleOrDefault(f => (string)f["Title"] == titulo);
        }

        [Fact]
        public void Newsletters_AltaConImagen_Edicion_VisibleYBaja()
        {
            var c = new Cliente();
            Assert.Contains("Societario", c.Html("/Newsletters/LlenarComboArea", ("identif", "Newsletter.IdArea")));
            Assert.Contains("Alta De Newsletter", c.Html("/Newsletters/Modal"));
            string t1 = Cliente.Unico("News "), t2 = Cliente.Unico("News ");
            // First newsletter: area 1, date, link and image; the second has only a title and area
            // 2.
            Assert.Equal(true, c.Json("/Newsletters/SaveData", ("Modo", "ALTA"), ("Newsletter.Title", t1), ("Newsletter.IdArea", 1),
                ("Newsletter.Date", "2026-05-04"), ("Newsletter.Link", "https://n/1"), ("Newsletter.ImageUpload", Png))["success"]);
            Assert.Equal(true, c.Json("/Newsletters/SaveData", ("Modo", "ALTA"), ("Newsletter.Title", t2), ("Newsletter.IdArea", 2))["success"]);
            var f1 = NewsletterPorTitulo(c, t1);
            int id1 = (int)f1["Id"], id2 = (int)NewsletterPorTitulo(c, t2)["Id"];
            // Newsletter images keep the .png extension, visibility is the integer 1 after
            // creation, and area 1 is shown by name.
            Assert.Equal("Newsletter_" + id1 + ".png", f1["Image"]);
            Assert.Equal("Societario", f1["Area"]);
            Assert.Equal("2026-05-04", f1["Date"]);
            Assert.Equal(1, f1["Visible"]);
            // The _mini copy on disk is read with ImageSharp and must be 640 pixels wide.
            Assert.Equal(640, SixLabors.ImageSharp.Image.Identify(Repo + "Newsletters/Newsletter_" + id1 + "_mini.png").Width);

            string modal = c.Html("/Newsletters/Modal", ("id", id1));
            Assert.Contains("Newsletter_" + id1 + ".png", modal);
            Assert.Contains("https://n/1", modal);
            // The edit sends the current Image name and no upload, so the name is kept; area 2 is
            // shown as Impuestos.
            Assert.Equal(true, c.Json("/Newsletters/SaveData", ("Modo", "EDICION"), ("Newsletter.Id", id1), ("Newsletter.Title", t1 + " Ed"),
                ("Newsletter.IdArea", 2), ("Newsletter.Date", "2026-05-05"), ("Newsletter.Image", "Newsletter_" + id1 + ".png"))["success"]);
            var ed = NewsletterPorTitulo(c, t1 + " Ed");
            Assert.Equal("Impuestos", ed["Area"]);
            Assert.Equal("Newsletter_" + id1 + ".png", ed["Image"]);

            Assert.Equal(true, c.Json("/Newsletters/SetVisible", ("id", id2), ("state", 0))["success"]);
            Assert.Equal(0, NewsletterPorTitulo(c, t2)["Visible"]);
            Assert.Equal(true, c.Json("/Newsletters/SetVisible", ("id", id2), ("state", 1))["success"]);
            Assert.Equal(1, NewsletterPorTitulo(c, t2)["Visible"]);

            // Sin título el modelo no valida: no se guarda (el controlador no deja alerta).
            Assert.Equal(false, c.Json("/Newsletters/SaveData", ("Modo", "ALTA"), ("Newsletter.Title", ""), ("Newsletter.IdArea", 1))["success"]);

            Assert.Equal(true, c.Json("/Newsletters/DeleteById", ("id", id2))["success"]);
            Assert.Null(NewsletterPorTitulo(c, t2));
            // Deleting twice fails with the alert under Newsletters, and editing the deleted id is
            // refused.
            Assert.Equal(false, c.Json("/Newsletters/DeleteById", ("id", id2))["success"]);
            Assert.Contains("Error Al Borrar El Registro", c.Alertas("Newsletters"));
            Assert.Equal(false, c.Json("/Newsletters/SaveData", ("Modo", "EDICION"), ("Newsletter.Id", id2), ("Newsletter.Title", "x"))["success"]);
        }
    }
}
