/*
 * Drives the served back-office application through Cliente and checks three content kinds: news
 * items (Novedad), custom news (NovedadPersonalizada) and external publications. Each kind has a
 * builder that returns its form as name/value pairs. Tests post that form to the save action and
 * read the grid back with Fila. Lifecycle tests follow a fixed order on one record: create, read
 * the id from the grid, edit, toggle visibility, export, delete. Every step after creation depends
 * on that id. Uploaded images are checked directly on disk under Repositorio.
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
    /// <summary>Novedades, novedades personalizadas y publicaciones externas, contra la aplicación servida.</summary>
    public class NovedadTests
    {
        /// <summary>
        /// Files are checked with File.Exists on this local path, so the tests only pass where the
        /// application's repository directory is on the same filesystem.
        /// </summary>
        public const string Repositorio = "/var/lib/backendportal/Repositorio/";

        /// <summary>
        /// Encodes a new 1200×800 RGB image as PNG bytes for upload fields; the tests then look for
        /// the resized copies the server writes, such as the 640 and 1000 variants.
        /// </summary>
        public static byte[] Imagen()
        {
            using (var img = new Image<Rgb24>(1200, 800))
            using (var ms = new MemoryStream())
            {
                img.SaveAsPng(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Sends filtro as extra request fields and returns the row whose title_es equals titulo.
        /// It returns null on no match, and SingleOrDefault throws if two rows share the title.
        /// </summary>
        public static Dictionary<string, object> Fila(Cliente c, string url, string titulo, params (string, object)[] filtro)
        {
            return c.Filas(url, filtro).SingleOrDefault(f => (string)f["title_es"] == titulo);
        }

        /// <summary>Descarga la exportación ({success, token} y ExportarExcelCompleto) y devuelve el texto de sus celdas.</summary>
        public static string Excel(Cliente c, string ctl, string accion, params (string, object)[] filtro)
        {
            // The first call creates the export and returns a token; the second call downloads the
            // workbook for that token.
            var token = (string)c.Json("/" + ctl + "/" + accion, filtro)["token"];
            var bytes = c.Get("/" + ctl + "/ExportarExcelCompleto?token=" + token).Content.ReadAsByteArrayAsync().Result;
            // Cell texts of the first sheet are joined with '|', so callers check a title with a
            // plain substring Contains.
            using (var p = new ExcelPackage(new MemoryStream(bytes)))
                return string.Join("|", p.Workbook.Worksheets.First().Cells.Select(x => x.Text));
        }

        /// <summary>
        /// Form for GuardarNovedad: ALTA goes with id 0, EDICION with the real id. title_en is
        /// derived from the Spanish title, the professional is always 2, and areas is a
        /// comma-separated id list such as "1,2".
        /// </summary>
        private static (string, object)[] Novedad(string modo, int id, string titulo, int tipo, string areas, string fecha)
        {
            return new[] { ("modo", (object)modo), ("novedad.id", id), ("novedad.kind_id", tipo), ("novedad.title_es", titulo),
                ("novedad.title_en", titulo + " en"), ("novedad.date", fecha), ("novedad.featured", 1), ("novedad.tordevik_news", 0),
                ("novedad.news_section", 1), ("novedad.AreasPracticas", areas), ("novedad.Profesionales", "2"), ("novedad.ImagenPosY", "top") };
        }

        [Fact]
        public void Novedad_AltaConImagen_Edicion_Habilitar_Eliminar()
        {
            var c = new Cliente();
            Assert.Contains("Noticia", c.Html("/Novedad/LlenarTipos", ("identif", "novedad.kind_id")));
            Assert.Contains("center", c.Html("/Novedad/LlenarOpcionesPosImg", ("identif", "novedad.ImagenPosY")));
            string titulo = Cliente.Unico("Novedad ");
            var alta = Novedad("ALTA", 0, titulo, 1, "1,2", "2026-03-07").Concat(new[] { ("novedad.ImagenUpload", (object)Imagen()) }).ToArray();
            Assert.Equal(true, c.Json("/Novedad/GuardarNovedad", alta)["success"]);
            var fila = Fila(c, "/Novedad/LlenarJSONGrillaNovedad", titulo);
            int id = (int)fila["id"];
            // The stored name uses the id and a .jpg extension although a PNG was uploaded; on
            // disk there must be a 640 JPEG and a 1000 WebP copy.
            Assert.Equal("Novedad_" + id + ".jpg", fila["imagen"]);
            Assert.True(File.Exists(Repositorio + "Novedades/Novedad_" + id + "_640.jpg") && File.Exists(Repositorio + "Novedades/Novedad_" + id + "_1000.webp"));
            Assert.Contains(titulo, c.Html("/Novedad/ModalNovedad", ("idNovedad", id)));

            Assert.Equal(true, c.Json("/Novedad/GuardarNovedad", Novedad("EDICION", id, titulo + " bis", 2, "1", "2026-03-08"))["success"]);
            fila = Fila(c, "/Novedad/LlenarJSONGrillaNovedad", titulo + " bis");
            Assert.Equal(2, fila["kind_id"]);
            // The slug is the lowered title with spaces turned into hyphens: a title 'Novedad A
            // bis' is expected as 'novedad-a-bis'.
            Assert.Equal((titulo + " bis").ToLowerInvariant().Replace(' ', '-'), fila["slug"]);

            // Visibility is sent as the strings "false" and "true" and read back as the boolean
            // Visible column.
            Assert.Equal(true, c.Json("/Novedad/HabilitarNovedad", ("idNovedad", id), ("value", "false"))["success"]);
            Assert.Equal(false, Fila(c, "/Novedad/LlenarJSONGrillaNovedad", titulo + " bis")["Visible"]);
            Assert.Equal(true, c.Json("/Novedad/HabilitarNovedad", ("idNovedad", id), ("value", "true"))["success"]);
            Assert.Equal(true, Fila(c, "/Novedad/LlenarJSONGrillaNovedad", titulo + " bis")["Visible"]);
            Assert.Equal(true, c.Json("/Novedad/EliminarNovedad", ("idNovedad", id))["success"]);
            Assert.Null(Fila(c, "/Novedad/LlenarJSONGrillaNovedad", titulo + " bis"));
        }

        [Fact]
        public void Novedad_SinTipoEsAlerta_YLaBusquedaFiltraAreasProfesionalesYFechas()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Novedad ");
            // Same form with kind_id replaced by an empty string; every other pair is kept in
            // order.
            var sinTipo = Novedad("ALTA", 0, titulo, 1, "1", "2026-03-07").Select(x => x.Item1 == "novedad.kind_id" ? (x.Item1, (object)"") : x).ToArray();
            Assert.Equal(false, c.Json("/Novedad/GuardarNovedad", sinTipo)["success"]);
            // A failed save leaves its message in the alerts stored under the Modal key, and no
            // row is created.
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            Assert.Null(Fila(c, "/Novedad/LlenarJSONGrillaNovedad", titulo));

            // Saved properly with areas 1 and 2; the same title is reused for the filter checks
            // below.
            Assert.Equal(true, c.Json("/Novedad/GuardarNovedad", Novedad("ALTA", 0, titulo, 1, "1,2", "2026-02-10"))["success"]);
            const string url = "/Novedad/LlenarJSONGrillaNovedad";
            // The area filter matches when any listed id is among the item's areas: "9,2" finds it
            // through area 2, while "9" alone does not.
            Assert.NotNull(Fila(c, url, titulo, ("busqueda.AreasPracticas", "9,2")));
            Assert.Null(Fila(c, url, titulo, ("busqueda.AreasPracticas", "9")));
            // Desde and Hasta both equal to the item's own day still include it, so both bounds
            // are inclusive.
            Assert.NotNull(Fila(c, url, titulo, ("busqueda.Profesionales", "2"), ("busqueda.Desde", "2026-02-10"), ("busqueda.Hasta", "2026-02-10")));
            Assert.Null(Fila(c, url, titulo, ("busqueda.Profesionales", "1")));
            Assert.Null(Fila(c, url, titulo, ("busqueda.Desde", "2026-02-11")));
            Assert.Contains(titulo, Excel(c, "Novedad", "GenerarExcelCompletoNovedades", ("busqueda.Hasta", "2026-02-10")));
        }

        /// <summary>
        /// Form for GuardarNovedadPersonalizada; id is null for ALTA, and area is fixed at 2.
        /// </summary>
        private static (string, object)[] Personalizada(string modo, int? id, string titulo, string autores)
        {
            return new[] { ("modo", (object)modo), ("novedadPersonalizada.id", id), ("novedadPersonalizada.title_es", titulo),
                ("novedadPersonalizada.title_en", "en " + titulo), ("novedadPersonalizada.date", "2026-04-02"),
                ("novedadPersonalizada.Autores", autores), ("novedadPersonalizada.AreasPracticas", "2"), ("novedadPersonalizada.link_es", "https://e.com/x") };
        }

        [Fact]
        public void NovedadPersonalizada_AltaConImagen_Edicion_Habilitar_Excel_Eliminar()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Personalizada ");
            const string url = "/NovedadPersonalizada/LlenarJSONGrillaNovedadPersonalizada";
            var alta = Personalizada("ALTA", null, titulo, "1,2").Concat(new[] { ("novedadPersonalizada.PictureUpload", (object)Imagen()) }).ToArray();
            Assert.Equal(true, c.Json("/NovedadPersonalizada/GuardarNovedadPersonalizada", alta)["success"]);
            // Rows are narrowed by busqueda.Texto, and the exact title still picks the row in
            // Fila.
            var fila = Fila(c, url, titulo, ("busqueda.Texto", titulo));
            int id = (int)fila["id"];
            // Stored picture name is NovedadPersonalizada_{id}.jpg, with a 400 JPEG copy on disk.
            Assert.Equal("NovedadPersonalizada_" + id + ".jpg", fila["picture"]);
            Assert.True(File.Exists(Repositorio + "NovedadPersonalizada/NovedadPersonalizada_" + id + "_400.jpg"));
            Assert.Contains(titulo, c.Html("/NovedadPersonalizada/ModalNovedadPersonalizada", ("idNovedadPersonalizada", id)));

            // The search keeps using the original title text, which still finds the ' bis'
            // version; authors drop from "1,2" to "2".
            Assert.Equal(true, c.Json("/NovedadPersonalizada/GuardarNovedadPersonalizada", Personalizada("EDICION", id, titulo + " bis", "2"))["success"]);
            Assert.Equal("2", Fila(c, url, titulo + " bis", ("busqueda.Texto", titulo))["Autores"]);
            // Unlike Novedad, visibility is sent as habilitado 0 or 1 and read back as the integer
            // visible column.
            Assert.Equal(true, c.Json("/NovedadPersonalizada/HabilitarNovedadPersonalizada", ("idNovedadPersonalizada", id), ("habilitado", 0))["success"]);
            Assert.Equal(0, Fila(c, url, titulo + " bis", ("busqueda.Texto", titulo))["visible"]);
            Assert.Equal(true, c.Json("/NovedadPersonalizada/HabilitarNovedadPersonalizada", ("idNovedadPersonalizada", id), ("habilitado", 1))["success"]);
            Assert.Contains(titulo + " bis", Excel(c, "NovedadPersonalizada", "GenerarExcelCompletoNovedadPersonalizadas", ("busqueda.Texto", titulo)));
            Assert.Equal(true, c.Json("/NovedadPersonalizada/EliminarNovedadPersonalizada", ("idNovedadPersonalizada", id))["success"]);
            Assert.Null(Fila(c, url, titulo + " bis", ("busqueda.Texto", titulo)));
        }

        [Fact]
        public void NovedadPersonalizada_SinAutoresEsAlerta_YTextoBuscaCualquierPalabra()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Personalizada ");
            Assert.Equal(false, c.Json("/NovedadPersonalizada/GuardarNovedadPersonalizada", Personalizada("ALTA", null, titulo, ""))["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            Assert.Equal(true, c.Json("/NovedadPersonalizada/GuardarNovedadPersonalizada", Personalizada("ALTA", null, titulo, "1"))["success"]);
            const string url = "/NovedadPersonalizada/LlenarJSONGrillaNovedadPersonalizada";
            // Takes the second space-separated word of the title, the part after the
            // 'Personalizada' prefix.
            string palabra = titulo.Split(' ')[1];
            // An unmatched word plus the real one still finds the row, so Texto matches on any of
            // its comma-separated words.
            Assert.NotNull(Fila(c, url, titulo, ("busqueda.Texto", "zzzqqq, " + palabra)));
            // Each extra filter narrows the match: author 2 is not the saved author 1, and the
            // upper date bound is a day before the item's date.
            Assert.Null(Fila(c, url, titulo, ("busqueda.Texto", palabra), ("busqueda.Autor", "2")));
            Assert.Null(Fila(c, url, titulo, ("busqueda.Texto", palabra), ("busqueda.FechaHasta", "2026-04-01")));
        }

        /// <summary>
        /// Form for GuardarPublicacionExterna with kind "book" and author 1; fecha fills pub_date.
        /// </summary>
        private static (string, object)[] Publicacion(string modo, int? id, string titulo, string fecha, string areas)
        {
            return new[] { ("modo", (object)modo), ("publicacionExterna.id", id), ("publicacionExterna.title_es", titulo),
                ("publicacionExterna.title_en", "en " + titulo), ("publicacionExterna.pub_date", fecha), ("publicacionExterna.kind", "book"),
                ("publicacionExterna.AreasPracticas", areas), ("publicacionExterna.Autores", "1"), ("publicacionExterna.content_es", "texto") };
        }

        [Fact]
        public void PublicacionExterna_Alta_Edicion_Habilitar_Excel_Eliminar()
        {
            var c = new Cliente();
            Assert.Contains("marvalmedios", c.Html("/PublicacionExterna/LlenarTiposPublicacionesExternas", ("identif", "publicacionExterna.kind")));
            string titulo = Cliente.Unico("Publicacion ");
            const string url = "/PublicacionExterna/LlenarJSONGrillaPublicacionExterna";
            Assert.Equal(true, c.Json("/PublicacionExterna/GuardarPublicacionExterna", Publicacion("ALTA", null, titulo, "2026-05-05", "1"))["success"]);
            int id = (int)Fila(c, url, titulo, ("busqueda.Texto", titulo))["id"];
            Assert.Contains("EDICION", c.Html("/PublicacionExterna/ModalPublicacionExterna", ("idPublicacionExterna", id)));

            Assert.Equal(true, c.Json("/PublicacionExterna/GuardarPublicacionExterna", Publicacion("EDICION", id, titulo + " bis", "2026-05-09", "1,2"))["success"]);
            // After the edit to areas 1 and 2, the single-area filter AreaPractica 2 finds the
            // row.
            var fila = Fila(c, url, titulo + " bis", ("busqueda.Texto", titulo), ("busqueda.AreaPractica", "2"));
            Assert.Equal("2026-05-09", fila["pub_date"]);
            Assert.Equal(true, c.Json("/PublicacionExterna/HabilitarPublicacionExterna", ("idPublicacionExterna", id), ("habilitado", 0))["success"]);
            Assert.Equal(0, Fila(c, url, titulo + " bis", ("busqueda.Texto", titulo))["visible"]);
            Assert.Contains(titulo + " bis", Excel(c, "PublicacionExterna", "GenerarExcelCompletoPublicacionExternas", ("busqueda.Texto", titulo)));
            Assert.Equal(true, c.Json("/PublicacionExterna/EliminarPublicacionExterna", ("idPublicacionExterna", id))["success"]);
            Assert.Null(Fila(c, url, titulo + " bis", ("busqueda.Texto", titulo)));
        }

        [Fact]
        public void PublicacionExterna_SinAreasEsAlerta_YSinFiltrosListaLasMasRecientes()
        {
            var c = new Cliente();
            string titulo = Cliente.Unico("Publicacion ");
            Assert.Equal(false, c.Json("/PublicacionExterna/GuardarPublicacionExterna", Publicacion("ALTA", null, titulo, "2026-05-05", ""))["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            // The far-future pub_date puts this record ahead of all others.
            Assert.Equal(true, c.Json("/PublicacionExterna/GuardarPublicacionExterna", Publicacion("ALTA", null, titulo, "2099-12-31", "1"))["success"]);
            var filas = c.Filas("/PublicacionExterna/LlenarJSONGrillaPublicacionExterna");
            // With no filters the grid returns at most 100 rows, newest pub_date first, so the new
            // record must be the first row.
            Assert.True(filas.Count <= 100);
            int id = (int)filas.First()["id"];
            Assert.Equal(titulo, filas.First()["title_es"]);
            // Deleted at once; otherwise this far-future record would stay at the head of the
            // unfiltered list on later runs.
            Assert.Equal(true, c.Json("/PublicacionExterna/EliminarPublicacionExterna", ("idPublicacionExterna", id))["success"]);
        }
    }
}
