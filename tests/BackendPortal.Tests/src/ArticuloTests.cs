/*
 * Exercises the article administration endpoints end to end through a logged-in Cliente: creation
 * with and without an image, the validation alert, grid search filters, enabling, disabling and
 * deleting, the single-priority rule, tag creation and the Excel export. Each test builds its own
 * Cliente and marks its records with a Cliente.Unico string, so a search by that text only returns
 * what the test itself created. Campos assembles the GuardarArticulo form, Buscar reads the grid
 * back to check what was stored, and Png produces in-memory image uploads. The image test reads
 * the saved files straight from disk, so it needs the server's storage on the same filesystem.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace BackendPortal.Tests
{
    public class ArticuloTests
    {
        /// <summary>
        /// Folder where saved article images are looked for; the image test opens files here
        /// directly, so it must match where the server writes them.
        /// </summary>
        private const string Repositorio = "/var/lib/backendportal/Repositorio/Articulos/";

        /// <summary>
        /// Builds the base GuardarArticulo form, with featured and priorizar at 0 and the English
        /// title derived from titulo. Each extra pair replaces any field with the same key. For
        /// example, passing ("articulo.title_en", t) sends t instead of titulo + " en".
        /// </summary>
        private static (string, object)[] Campos(string modo, string titulo, string autores, string fecha = "2026-03-10", params (string, object)[] mas)
        {
            var campos = new List<(string, object)> { ("modo", modo), ("articulo.title_es", titulo), ("articulo.title_en", titulo + " en"),
                ("articulo.pub_date", fecha), ("articulo.Autores", autores), ("articulo.featured", 0), ("articulo.priorizar", 0) };
            foreach (var c in mas)
            {
                // Removing the default before adding the override leaves the form with a single
                // value per key, instead of carrying both.
                campos.RemoveAll(x => x.Item1 == c.Item1);
                campos.Add(c);
            }
            return campos.ToArray();
        }

        /// <summary>
        /// Searches the grid by texto and returns the row whose Spanish title equals titulo, or the
        /// only row when titulo is null. It returns null when nothing matches and throws when more
        /// than one row qualifies, which is why tests that create two articles pass a title.
        /// </summary>
        private static Dictionary<string, object> Buscar(Cliente c, string texto, string titulo = null)
        {
            return c.Filas("/Articulo/LlenarJSONGrillaArticulo", ("Texto", texto)).SingleOrDefault(f => titulo == null || (string)f["title_es"] == titulo);
        }

        /// <summary>
        /// Encodes a solid-colour image of the given size as PNG bytes. Cliente.Post sends byte
        /// arrays as file parts named after the last segment of the field key.
        /// </summary>
        private static byte[] Png(int ancho, int alto)
        {
            using (var img = new Image<Rgb24>(ancho, alto, new Rgb24(200, 40, 40)))
            using (var ms = new MemoryStream())
            {
                img.SaveAsPng(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Smoke test: the list page points at the grid endpoint, the empty modal opens in ALTA
        /// mode with the tag loader, and the vertical-position combo offers center.
        /// </summary>
        [Fact]
        public void Pagina_YModal_SeMuestran()
        {
            var c = new Cliente();
            Assert.Contains("/Articulo/LlenarJSONGrillaArticulo", c.Get("/Articulo/Articulo").Content.ReadAsStringAsync().Result);
            var modal = c.Html("/Articulo/ModalArticulo");
            Assert.Contains("value=\"ALTA\"", modal);
            Assert.Contains("/Articulo/LlenarTags", modal);
            Assert.Contains("value=\"center\"", c.Html("/Articulo/LlenarComboPosImg", ("identif", "articulo.ImagenPosY")));
        }

        /// <summary>
        /// A 1200x800 upload must keep the original and produce resized copies 300, 640 and 1000
        /// pixels wide, each as JPEG and WebP. An edit that resends only the picture name must keep
        /// the image.
        /// </summary>
        [Fact]
        public void Alta_ConImagen_GuardaCopias_YEdicionConservaLaImagen()
        {
            var c = new Cliente();
            string t = Cliente.Unico("img");
            Assert.Equal(true, c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Nota " + t, "1,2",
                mas: new (string, object)[] { ("articulo.header_es", "<p>Copete <b>uno</b></p>"), ("articulo.AreasPracticas", "1"),
                    ("articulo.ImagenPosY", "top"), ("articulo.PictureUpload", Png(1200, 800)) }))["success"]);
            var fila = Buscar(c, t);
            int id = (int)fila["id"];
            Assert.Equal("Articulo_" + id + ".jpg", fila["picture"]);
            // The expected slug for "Nota " + t is "nota-" followed by t in lowercase.
            Assert.Equal("nota-" + t.ToLowerInvariant(), fila["slug"]);
            // The original is stored with its PNG extension, while the picture column names a
            // .jpg.
            Assert.True(File.Exists(Repositorio + "Articulo_" + id + ".png"));
            foreach (int ancho in new[] { 300, 640, 1000 })
            {
                // Image.Identify reads only the header, so each copy's width is checked without
                // decoding pixels.
                Assert.Equal(ancho, Image.Identify(Repositorio + "Articulo_" + id + "_" + ancho + ".jpg").Width);
                Assert.Equal(ancho, Image.Identify(Repositorio + "Articulo_" + id + "_" + ancho + ".webp").Width);
            }

            var modal = c.Html("/Articulo/ModalArticulo", ("idArticulo", id));
            Assert.Contains("value=\"Articulo_" + id + ".jpg\"", modal);
            // The modal renders the saved author ids as the comma list "1,2" sent at creation.
            Assert.Contains("data-valor=\"1,2\"", modal);

            // No new upload is sent, only the existing file name in articulo.picture, and the row
            // must still point at the same image.
            Assert.Equal(true, c.Json("/Articulo/GuardarArticulo", Campos("EDICION", "Otra " + t, "2",
                mas: new (string, object)[] { ("articulo.id", id), ("articulo.picture", "Articulo_" + id + ".jpg") }))["success"]);
            fila = Buscar(c, t);
            Assert.Equal("Otra " + t, fila["title_es"]);
            Assert.Equal("Articulo_" + id + ".jpg", fila["picture"]);
        }

        /// <summary>
        /// The English title carries t, so a search for t would find the row if the rejected
        /// article had been stored.
        /// </summary>
        [Fact]
        public void Guardar_SinTitulo_DevuelveLaAlerta_YNoGuarda()
        {
            var c = new Cliente();
            string t = Cliente.Unico("sin");
            var campos = Campos("ALTA", "", "1", mas: ("articulo.title_en", t));
            Assert.Equal(false, c.Json("/Articulo/GuardarArticulo", campos)["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            Assert.Null(Buscar(c, t));
        }

        [Fact]
        public void Busqueda_FiltraPorTextoAutorAreaYFechas()
        {
            var c = new Cliente();
            string t = Cliente.Unico("bus");
            // Dates in 2099 put these rows ahead of older ones in the newest-first grid, which the
            // unfiltered check below relies on.
            Assert.Equal(true, c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Uno " + t, "1", "2099-01-05", ("articulo.AreasPracticas", "1")))["success"]);
            Assert.Equal(true, c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Dos " + t, "2", "2099-02-05", ("articulo.AreasPracticas", "2")))["success"]);
            // Always adds the Texto filter and reduces each row to the first word of its title,
            // sorted, so "Dos,Uno" means both articles matched.
            string Titulos(params (string, object)[] filtro) =>
                string.Join(",", c.Filas("/Articulo/LlenarJSONGrillaArticulo", filtro.Concat(new[] { ("Texto", (object)t) }).ToArray())
                    .Select(f => ((string)f["title_es"]).Split(' ')[0]).OrderBy(x => x));

            Assert.Equal("Dos,Uno", Titulos());
            // Autor takes a comma list: "2" keeps only Dos, while "1,2" keeps both.
            Assert.Equal("Dos", Titulos(("Autor", "2")));
            Assert.Equal("Dos,Uno", Titulos(("Autor", "1,2")));
            Assert.Equal("Uno", Titulos(("AreaPractica", "1")));
            // The range covers February only, which excludes Uno dated January 5.
            Assert.Equal("Dos", Titulos(("FechaDesde", "2099-02-01"), ("FechaHasta", "2099-02-28")));
            // Sin filtros la grilla trae la lista limitada (los más recientes primero).
            Assert.Equal("Dos " + t, c.Filas("/Articulo/LlenarJSONGrillaArticulo").First()["title_es"]);
            // Términos con caracteres especiales de expresiones regulares no rompen la búsqueda.
            Assert.DoesNotContain(c.Filas("/Articulo/LlenarJSONGrillaArticulo", ("Texto", t + " c++ (x")), f => !((string)f["title_es"]).Contains(t));
        }

        /// <summary>
        /// Turns visibility off and back on, then deletes. A second delete and an enable on the
        /// deleted id must both report failure.
        /// </summary>
        [Fact]
        public void Habilitar_YEliminar()
        {
            var c = new Cliente();
            string t = Cliente.Unico("hab");
            c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Nota " + t, "1"));
            int id = (int)Buscar(c, t)["id"];
            Assert.Equal(true, c.Json("/Articulo/HabilitarArticulo", ("idArticulo", id), ("habilitado", 0))["success"]);
            Assert.Equal(0, Buscar(c, t)["visible"]);
            Assert.Contains("Deshabilitado.", c.Alertas("Articulo"));
            Assert.Equal(true, c.Json("/Articulo/HabilitarArticulo", ("idArticulo", id), ("habilitado", 1))["success"]);
            Assert.Equal(1, Buscar(c, t)["visible"]);

            Assert.Equal(true, c.Json("/Articulo/EliminarArticulo", ("idArticulo", id))["success"]);
            Assert.Null(Buscar(c, t));
            Assert.Equal(false, c.Json("/Articulo/EliminarArticulo", ("idArticulo", id))["success"]);
            Assert.Equal(false, c.Json("/Articulo/HabilitarArticulo", ("idArticulo", id), ("habilitado", 1))["success"]);
        }

        [Fact]
        public void Priorizar_QuitaLaPrioridadAlAnterior_PeroNoAlMismo()
        {
            var c = new Cliente();
            string t = Cliente.Unico("pri");
            c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Uno " + t, "1", mas: ("articulo.priorizar", 1)));
            int uno = (int)Buscar(c, t, "Uno " + t)["id"];
            // Re-saving the article that is already prioritised must keep its flag at 1 rather
            // than clearing it.
            Assert.Equal(true, c.Json("/Articulo/GuardarArticulo", Campos("EDICION", "Uno " + t, "1",
                mas: new (string, object)[] { ("articulo.priorizar", 1), ("articulo.id", uno) }))["success"]);
            Assert.Equal(1, Buscar(c, t, "Uno " + t)["priorizar"]);
            // Creating another prioritised article must clear the flag on Uno.
            c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Dos " + t, "1", mas: ("articulo.priorizar", 1)));
            Assert.Equal(0, Buscar(c, t, "Uno " + t)["priorizar"]);
            Assert.Equal(1, Buscar(c, t, "Dos " + t)["priorizar"]);
        }

        /// <summary>
        /// A tag is refused when either its Spanish or its English text already exists. The second
        /// call repeats tag_es and the third repeats tag_en.
        /// </summary>
        [Fact]
        public void CrearTag_RechazaElRepetido()
        {
            var c = new Cliente();
            string es = Cliente.Unico("tag"), en = Cliente.Unico("tag");
            Assert.Equal(true, c.Json("/Articulo/CrearTag", ("tag_es", es), ("tag_en", en))["success"]);
            // LlenarTags lists each tag as "es / en".
            Assert.Contains(es + " / " + en, c.Html("/Articulo/LlenarTags", ("identif", "articulo.Tags")));
            Assert.Equal(false, c.Json("/Articulo/CrearTag", ("tag_es", es), ("tag_en", Cliente.Unico("x")))["success"]);
            Assert.Contains("El tag ingresado ya se encuentra en la base.", c.Alertas("Modal"));
            Assert.Equal(false, c.Json("/Articulo/CrearTag", ("tag_es", Cliente.Unico("x")), ("tag_en", en))["success"]);
        }

        [Fact]
        public void Excel_TraeLosEncontrados_ConTextoPlanoYUrl()
        {
            var c = new Cliente();
            string t = Cliente.Unico("xls");
            c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Uno " + t, "1", mas: ("articulo.header_es", "<p>Copete &amp; <b>negrita</b></p>")));
            c.Json("/Articulo/GuardarArticulo", Campos("ALTA", "Dos " + t, "2"));
            // The export has two steps: this call returns a token, and ExportarExcelCompleto with
            // that token serves the workbook.
            var j = c.Json("/Articulo/GenerarExcelCompletoArticulos", ("Texto", t));
            Assert.Equal(true, j["success"]);
            var bytes = c.Get("/Articulo/ExportarExcelCompleto?token=" + j["token"]).Content.ReadAsByteArrayAsync().Result;
            using (var p = new ExcelPackage(new MemoryStream(bytes)))
            {
                var hoja = p.Workbook.Worksheets.First();
                // A header row plus the two matching articles puts the last row at 3. Row order
                // isn't assumed, so Uno's row is located by its title in column 2.
                Assert.Equal(3, hoja.Dimension.End.Row);
                int fila = hoja.Cells[2, 2].Text.StartsWith("Uno") ? 2 : 3;
                Assert.Equal("Uno " + t, hoja.Cells[fila, 2].Text);
                // Column 5 holds the header as plain text, with tags removed and entities decoded:
                // "<p>Copete &amp; <b>negrita</b></p>" becomes "Copete & negrita".
                Assert.Equal("Copete & negrita", hoja.Cells[fila, 5].Text);
                // Column 8 must be an absolute URL ending in the article's slug.
                Assert.Matches("^http.*/uno-" + t.ToLowerInvariant() + "$", hoja.Cells[fila, 8].Text);
            }
            // Requesting the same token again returns no Content-Disposition, so the workbook is
            // not served a second time as an attachment.
            Assert.Null(c.Get("/Articulo/ExportarExcelCompleto?token=" + j["token"]).Content.Headers.ContentDisposition);
        }
    }
}
