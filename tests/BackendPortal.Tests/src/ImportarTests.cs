/*
 * Drives the bulk spreadsheet import for news items and external publications over HTTP. Libro
 * builds an in-memory workbook, Novedad and Publicacion produce rows in the column order the
 * importer expects, and Importar posts an action code with the file. GetResultadosResumen only
 * validates and stores nothing, while ImportarExcelMasivo writes the rows; a bad row there leaves
 * the whole batch unstored. Images named in a row are read from Temporal, renamed after the new
 * row id and moved into the repository.
 */
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace BackendPortal.Tests
{
    /// <summary>Importación masiva desde Excel: las columnas siguen los [Excel(Order)] de NovedadDTO y PublicacionExternaDTO.</summary>
    public class ImportarTests
    {
        /// <summary>
        /// The importer reads images from here by the name in the Imagen column, so the test writes
        /// the file first.
        /// </summary>
        private const string Temporal = "/var/lib/backendportal/Temp/Novedades/";

        /// <summary>Libro con la fila 1 de títulos y las filas dadas (columna n = Order n).</summary>
        private static byte[] Libro(params object[][] filas)
        {
            // Row 1 holds a single header cell; data row f goes to sheet row f + 2, so the first
            // data row is sheet row 2 and column n holds value n - 1.
            using (var p = new ExcelPackage())
            {
                var hoja = p.Workbook.Worksheets.Add("Hoja1");
                hoja.Cells[1, 1].Value = "Títulos";
                for (int f = 0; f < filas.Length; f++)
                    for (int col = 0; col < filas[f].Length; col++)
                        hoja.Cells[f + 2, col + 1].Value = filas[f][col];
                return p.GetAsByteArray();
            }
        }

        // Tipo, Título es, Título en, Áreas, Fecha, Destacada, Profesionales, Copete es, Copete en, Detalle es, Detalle en, Imagen, PosY
        private static object[] Novedad(object tipo, string titulo, string imagen = null)
        {
            // Type is an object so a non-numeric cell can be tested; the English title is the
            // Spanish title plus " en" and both English summary and detail are left empty.
            return new object[] { tipo, titulo, titulo + " en", "1,2", "2026-06-01", 1, "2", "copete", null, "detalle", null, imagen, "top" };
        }

        // Título es, Título en, Áreas, Fecha, Tipo, Autores, Copete es, Copete en, Contenido es, Contenido en
        private static object[] Publicacion(string titulo, string tipo)
        {
            // Fifth value is the kind string that the importer checks against its known kinds.
            return new object[] { titulo, titulo + " en", "1", "2026-07-01", tipo, "1,2", "copete", null, "contenido", null };
        }

        private static System.Collections.Generic.Dictionary<string, object> Importar(Cliente c, string accion, int action, byte[] libro)
        {
            // action picks the target: 1 for news and 2 for external publications, matching the
            // option values that ModalImportar offers for modes N and P.
            return c.Json("/Importar/" + accion, ("action", action), ("file", libro));
        }

        [Fact]
        public void Novedades_SeValidan_SeImportan_YSusImagenesPasanAlRepositorio()
        {
            var c = new Cliente();
            Assert.Contains("value=\"1\"", c.Html("/Importar/ModalImportar", ("modo", "N")));
            string a = Cliente.Unico("Importada "), b = Cliente.Unico("Importada "), imagen = Cliente.Unico("img") + ".png";
            // Image bytes from NovedadTests.Imagen, saved under a run-specific name that the first
            // row refers to.
            File.WriteAllBytes(Temporal + imagen, NovedadTests.Imagen());
            var libro = Libro(Novedad(1, a, imagen), Novedad(2, b));

            Assert.Equal(true, Importar(c, "GetResultadosResumen", 1, libro)["IsEverythingGood"]);
            // Validation passes but nothing has been stored yet.
            Assert.Null(NovedadTests.Fila(c, "/Novedad/LlenarJSONGrillaNovedad", a));
            var r = Importar(c, "ImportarExcelMasivo", 1, libro);
            Assert.Equal(true, r["IsEverythingGood"]);
            // On a clean run Errors is an empty string, not null.
            Assert.Equal("", r["Errors"]);
            Assert.Contains("Importacion Realizada Con", c.Alertas("Import"));

            var fa = NovedadTests.Fila(c, "/Novedad/LlenarJSONGrillaNovedad", a);
            var fb = NovedadTests.Fila(c, "/Novedad/LlenarJSONGrillaNovedad", b);
            // Imported rows are credited to IMPORT.
            Assert.Equal("IMPORT", fa["UsuarioAlta"]);
            // The slug lowercases the title and turns spaces into hyphens, e.g. "Importada Ab1"
            // gives "importada-ab1".
            Assert.Equal(a.ToLowerInvariant().Replace(' ', '-'), fa["slug"]);
            Assert.Equal("1,2", fb["AreasPracticas"]);
            Assert.Equal(2, fb["kind_id"]);
            // The temp image is renamed after the new row id, removed from Temporal, and gets a
            // _640 webp variant beside it.
            string nuevo = "Novedad_" + fa["id"] + ".png";
            Assert.Equal(nuevo, fa["imagen"]);
            Assert.False(File.Exists(Temporal + imagen));
            Assert.True(File.Exists(NovedadTests.Repositorio + "Novedades/" + nuevo));
            Assert.True(File.Exists(NovedadTests.Repositorio + "Novedades/Novedad_" + fa["id"] + "_640.webp"));
        }

        [Fact]
        public void PublicacionesExternas_SeImportan()
        {
            var c = new Cliente();
            Assert.Contains("value=\"2\"", c.Html("/Importar/ModalImportar", ("modo", "P")));
            string a = Cliente.Unico("Importada "), b = Cliente.Unico("Importada ");
            var libro = Libro(Publicacion(a, "book"), Publicacion(b, "pubart"));
            Assert.Equal(true, Importar(c, "GetResultadosResumen", 2, libro)["IsEverythingGood"]);
            Assert.Equal(true, Importar(c, "ImportarExcelMasivo", 2, libro)["IsEverythingGood"]);
            // The grid is also filtered by the search text, and the row is matched by title.
            var fb = NovedadTests.Fila(c, "/PublicacionExterna/LlenarJSONGrillaPublicacionExterna", b, ("busqueda.Texto", b));
            Assert.Equal("pubart", fb["kind"]);
            // pub_date comes back as a plain date string.
            Assert.Equal("2026-07-01", fb["pub_date"]);
            Assert.Equal("IMPORT", fb["UsuarioAlta"]);
            Assert.NotNull(NovedadTests.Fila(c, "/PublicacionExterna/LlenarJSONGrillaPublicacionExterna", a, ("busqueda.Texto", a)));
        }

        [Fact]
        public void Errores_CeldaInvalida_TipoInexistenteRevierteTodo_SinArchivoEsAlerta_YFaltaDeImagenSeInforma()
        {
            var c = new Cliente();
            string a = Cliente.Unico("Importada "), b = Cliente.Unico("Importada ");
            var r = Importar(c, "GetResultadosResumen", 1, Libro(Novedad(1, a), Novedad("abc", b)));
            Assert.Equal(false, r["IsEverythingGood"]);
            // "abc" sits in the second data row, which is sheet row 3, column 1, hence "Fila 3,
            // columna 1 (kind_id)".
            Assert.Contains("Fila 3, columna 1 (kind_id)", (string)r["Errors"]);

            // A numeric but unknown type 99 in the second row aborts the whole batch: the valid
            // first row is missing afterwards too.
            Assert.Equal(false, Importar(c, "ImportarExcelMasivo", 1, Libro(Novedad(1, a), Novedad(99, b)))["IsEverythingGood"]);
            Assert.Contains("Error: El tipo 99 de la novedad", c.Alertas("Import"));
            Assert.Null(NovedadTests.Fila(c, "/Novedad/LlenarJSONGrillaNovedad", a));

            // An unknown publication kind does the same for action 2, and the alert names the bad
            // kind.
            Assert.Equal(false, Importar(c, "ImportarExcelMasivo", 2, Libro(Publicacion(a, "book"), Publicacion(b, "revista")))["IsEverythingGood"]);
            Assert.Contains("revista", c.Alertas("Import"));
            Assert.Null(NovedadTests.Fila(c, "/PublicacionExterna/LlenarJSONGrillaPublicacionExterna", a, ("busqueda.Texto", a)));

            // Posting without the file part leaves a select-a-file alert.
            Assert.Equal(false, c.Json("/Importar/ImportarExcelMasivo", ("action", 1))["IsEverythingGood"]);
            Assert.Contains("Debe seleccionar un archivo.", c.Alertas("Import"));

            // A missing image does not stop the run: the result is still good and the row is
            // saved, but the failure is listed in Errors.
            r = Importar(c, "ImportarExcelMasivo", 1, Libro(Novedad(3, a, "falta.jpg")));
            Assert.Equal(true, r["IsEverythingGood"]);
            Assert.Contains("Ocurrio un error al Guardar la imagen: falta.jpg", (string)r["Errors"]);
            Assert.NotNull(NovedadTests.Fila(c, "/Novedad/LlenarJSONGrillaNovedad", a));
        }
    }
}
