/*
 * Drives the CV module through a logged-in Cliente: it creates, edits, searches and deletes
 * personal data, adds experience, education and interview items, and checks the PDF, zip and Excel
 * exports. AltaCV posts the Datos form and returns the new id, Item posts each sub-item form under
 * its model prefix, and Ids reads grid ids back in order. One test inserts a language row directly
 * through ConnectionFunctions before exporting. Zip unpacks the downloaded archive by walking its
 * local file headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BackendPortal.Models;
using OfficeOpenXml;
using SQLDBConnection;
using Xunit;

namespace BackendPortal.Tests
{
    public class CVTests
    {
        /// <summary>
        /// Shared source for random DNIs; Random is not thread-safe, so Dni locks on it.
        /// </summary>
        private static readonly Random azar = new Random();

        /// <summary>
        /// Returns an eight-digit number from 10000000 to 99999998, because the upper bound of Next
        /// is exclusive.
        /// </summary>
        private static string Dni()
        {
            lock (azar) return azar.Next(10000000, 99999999).ToString();
        }

        /// <summary>
        /// Fills every GuardarDatos field with fixed values except the mode, id, surname, DNI,
        /// email, entry date and first name; ALTA uses id 0.
        /// </summary>
        private static (string, object)[] Datos(string modo, int id, string apellido, string dni, string email, string alta, string nombre = "Ana")
        {
            return new[] { ("modo", (object)modo), ("datos.id", id), ("datos.first_name", nombre), ("datos.last_name", apellido),
                ("datos.dni", dni), ("datos.email", email), ("datos.country", "Argentina"), ("datos.zip_code", "C1001"),
                ("datos.phone", "1155550000"), ("datos.date", alta), ("datos.birth_date", "1990-04-20") };
        }

        /// <summary>
        /// Creates a CV with a random DNI unless one is given, asserts Result is true and returns
        /// InsertID.
        /// </summary>
        private static int AltaCV(Cliente c, string apellido, string alta, string dni = null, string nombre = "Ana")
        {
            var r = c.Json("/CV/GuardarDatos", Datos("ALTA", 0, apellido, dni ?? Dni(), "ana@test.com", alta, nombre));
            Assert.Equal(true, r["Result"]);
            return (int)r["InsertID"];
        }

        /// <summary>
        /// Ids come back in grid order, which the tests expect to be newest entry date first.
        /// </summary>
        private static List<int> Ids(Cliente c, params (string, object)[] filtro)
        {
            return c.Filas("/CV/LlenarJSONGrillaCV", filtro).Select(f => (int)f["id"]).ToList();
        }

        /// <summary>Guarda un ítem (Experiencia, Educacion, Entrevista) con los campos bajo el prefijo del modelo.</summary>
        private static bool Item(Cliente c, string tipo, string modo, int id, int cv, params (string, object)[] campos)
        {
            // The prefix is "educacion" for Educacion and the lowercased type otherwise. Each
            // field then becomes prefix.field, for example "experiencia.company".
            string pref = tipo == "Educacion" ? "educacion" : tipo.ToLower();
            var todos = new[] { ("modo", (object)modo), (pref + ".id", id), (pref + ".cv_id", cv) }
                .Concat(campos.Select(x => (pref + "." + x.Item1, x.Item2))).ToArray();
            // Posts to /CV/Guardar followed by the type, for example /CV/GuardarExperiencia, and
            // returns the Result flag.
            return (bool)c.Json("/CV/Guardar" + tipo, todos)["Result"];
        }

        [Fact]
        public void Datos_AltaEdicionBusquedaYBaja()
        {
            var c = new Cliente();
            string ape = Cliente.Unico("Zq"), dni = Dni();
            // The first CV is saved with a dotted DNI such as 12.345.678, and the later search by
            // the bare digits must still find it.
            int a = AltaCV(c, ape + "Perez", "2025-03-10", dni.Substring(0, 2) + "." + dni.Substring(2, 3) + "." + dni.Substring(5));
            int b = AltaCV(c, ape + "Gomez", "2025-05-02");
            // b (May 2) comes before a (March 10) because the grid orders by entry date, newest
            // first.
            Assert.Equal(new[] { b, a }, Ids(c, ("Apellido", ape)));
            Assert.Equal(new[] { a }, Ids(c, ("Dni", dni)));
            Assert.Contains("value=\"ALTA\"", c.Html("/CV/ModalDatos"));
            Assert.Contains(ape + "Gomez", c.Html("/CV/ModalDatos", ("idCV", b)));

            Assert.Equal(true, c.Json("/CV/GuardarDatos", Datos("EDICION", a, ape + "Perez", dni, "nueva@test.com", "2025-03-11"))["Result"]);
            var fila = c.Filas("/CV/LlenarJSONGrillaCV", ("Apellido", ape)).Single(f => (int)f["id"] == a);
            Assert.Equal("nueva@test.com", fila["email"]);
            // The entry date comes back as yyyy-MM-dd text.
            Assert.Equal("2025-03-11", fila["date"]);

            Assert.Equal(true, c.Json("/CV/EliminarCV", ("idCV", b))["Result"]);
            Assert.Contains("El borrado fue exitoso.", c.Alertas("CV"));
            Assert.Equal(new[] { a }, Ids(c, ("Apellido", ape)));
            // Deleting a nonexistent id reports failure.
            Assert.Equal(false, c.Json("/CV/EliminarCV", ("idCV", -1))["Result"]);
        }

        /// <summary>
        /// Apellido accepts several surnames separated by a comma or a space. With no filter at
        /// all, the grid returns nothing rather than every CV.
        /// </summary>
        [Fact]
        public void Busqueda_VariosApellidosYRangoDeFechas_YSinFiltroNoDevuelveNada()
        {
            var c = new Cliente();
            string ape1 = Cliente.Unico("Zq"), ape2 = Cliente.Unico("Zq");
            int a = AltaCV(c, ape1, "2025-01-15");
            int b = AltaCV(c, ape2, "2025-02-15");
            Assert.Equal(new[] { b, a }, Ids(c, ("Apellido", ape1 + ", " + ape2)));
            Assert.Equal(new[] { b }, Ids(c, ("Apellido", ape1 + " " + ape2), ("FechaDesde", "2025-02-01")));
            Assert.Equal(new[] { a }, Ids(c, ("Apellido", ape1 + " " + ape2), ("FechaHasta", "2025-01-31")));
            Assert.Empty(Ids(c));
        }

        [Fact]
        public void Datos_DniOEmailInvalidos_VuelvenComoAlerta()
        {
            var c = new Cliente();
            string ape = Cliente.Unico("Zq");
            // Each case breaks one rule: a DNI with a dash, an eleven-digit DNI, and an invalid
            // email. Each must be refused with the modal alert.
            foreach (var (dni, email) in new[] { ("12-345", "x@test.com"), ("12345678901", "x@test.com"), ("12345", "no-es-mail") })
            {
                Assert.Equal(false, c.Json("/CV/GuardarDatos", Datos("ALTA", 0, ape, dni, email, "2025-01-01"))["Result"]);
                Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            }
            Assert.Empty(Ids(c, ("Apellido", ape)));
        }

        [Fact]
        public void ExperienciaEducacionEntrevista_AltaListadoYEdicion()
        {
            var c = new Cliente();
            int cv = AltaCV(c, Cliente.Unico("Zq"), "2025-01-01");
            Assert.Contains("value=\"" + cv + "\"", c.Html("/CV/ModalExperiencia", ("idCV", cv)));
            Assert.True(Item(c, "Experiencia", "ALTA", 0, cv, ("company", "Acme"), ("charge", "Paralegal"), ("date_from", "2018-02-01"), ("date_to", "2021-06-30")));
            Assert.True(Item(c, "Experiencia", "ALTA", 0, cv, ("company", "Beta"), ("date_from", "2021-07-01")));
            Assert.True(Item(c, "Educacion", "ALTA", 0, cv, ("institute", "UBA"), ("title", "Abogada"), ("entry_date", "2010-03-01")));
            Assert.True(Item(c, "Educacion", "ALTA", 0, cv, ("institute", "Austral"), ("title", "Master"), ("entry_date", "2019-03-01")));
            Assert.True(Item(c, "Entrevista", "ALTA", 0, cv, ("date", "2025-03-20"), ("comments", "RRHH")));
            Assert.True(Item(c, "Entrevista", "ALTA", 0, cv, ("date", "2025-04-02"), ("comments", "Socios")));

            // Each tuple holds the type, a field to compare, the JSON key that wraps the record in
            // the Get…ByID response, and that endpoint's id parameter. The interview key is
            // capitalised while the others are not.
            foreach (var (tipo, campo, clave, param) in new[] { ("Experiencia", "company", "experiencia", "idExperiencia"),
                ("Educacion", "institute", "educacion", "idEducacion"), ("Entrevista", "comments", "Entrevista", "idEntrevista") })
            {
                var filas = c.Filas("/CV/LlenarJSONGrilla" + tipo, ("idCV", cv));
                Assert.Equal(2, filas.Count);
                // The second grid row is fetched by id and must agree with the grid on the chosen
                // field.
                int id = (int)filas[1]["id"];
                var uno = (Dictionary<string, object>)c.Json("/CV/Get" + tipo + "ByID", (param, id))[clave];
                Assert.Equal(filas[1][campo], uno[campo]);
            }

            int exp = (int)c.Filas("/CV/LlenarJSONGrillaExperiencia", ("idCV", cv))[1]["id"];
            // An edit resends the item under EDICION with its existing id and cv_id.
            Assert.True(Item(c, "Experiencia", "EDICION", exp, cv, ("company", "Beta SA"), ("date_from", "2021-07-01"), ("date_to", "2024-12-31")));
            var editada = c.Filas("/CV/LlenarJSONGrillaExperiencia", ("idCV", cv)).Single(f => (int)f["id"] == exp);
            Assert.Equal("Beta SA", editada["company"]);
            Assert.Equal("2024-12-31", editada["date_to"]);
            int ent = (int)c.Filas("/CV/LlenarJSONGrillaEntrevista", ("idCV", cv))[0]["id"];
            Assert.True(Item(c, "Entrevista", "EDICION", ent, cv, ("date", "2025-03-21"), ("comments", "RRHH ok")));
            Assert.Equal("2025-03-21", ((Dictionary<string, object>)c.Json("/CV/GetEntrevistaByID", ("idEntrevista", ent))["Entrevista"])["date"]);
        }

        [Fact]
        public void Items_SinCamposObligatoriosOInexistentes_DanError()
        {
            var c = new Cliente();
            int cv = AltaCV(c, Cliente.Unico("Zq"), "2025-01-01");
            // Each ALTA below leaves one required field empty: company, title and date
            // respectively.
            Assert.False(Item(c, "Experiencia", "ALTA", 0, cv, ("company", ""), ("date_from", "2018-02-01")));
            Assert.False(Item(c, "Educacion", "ALTA", 0, cv, ("institute", "UBA"), ("title", ""), ("entry_date", "2010-03-01")));
            Assert.False(Item(c, "Entrevista", "ALTA", 0, cv, ("date", ""), ("comments", "x")));
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            // The refused attempts must have stored no experience.
            Assert.Empty(c.Filas("/CV/LlenarJSONGrillaExperiencia", ("idCV", cv)));
            // An EDICION on id -1 fails with its own alert naming the item type.
            Assert.False(Item(c, "Entrevista", "EDICION", -1, cv, ("date", "2025-01-01")));
            Assert.Contains("Error en la edición de Entrevista.", c.Alertas("Modal"));
        }

        [Fact]
        public void Pdf_TieneElTextoDelCV_ZipUnPdfPorCV_YExcelConDatosEstudiosExperienciaEIdiomas()
        {
            var c = new Cliente();
            string ape = Cliente.Unico("Zq");
            int a = AltaCV(c, ape, "2025-01-01", nombre: "Lucia");
            int b = AltaCV(c, ape + "Dos", "2025-01-02", nombre: "Martin");
            Assert.True(Item(c, "Experiencia", "ALTA", 0, a, ("company", "Acme Legal"), ("date_from", "2018-02-01")));
            Assert.True(Item(c, "Educacion", "ALTA", 0, a, ("institute", "UBA"), ("title", "Abogada"), ("entry_date", "2010-03-01")));
            // The language row uses the code 'en'; the PDF and Excel are expected to show it as
            // Inglés.
            var cnn = new ConnectionFunctions(); // los idiomas los carga el sitio público
            cnn.AddParam("cv", a);
            cnn.ExecuteScript<CVIdioma>("INSERT INTO rrhh_cvlanguage (cv_id, level, lenguage_id) VALUES (@cv, 'Avanzado', 'en')", null);

            var pdf = c.Json("/CV/ExportarPDF", ("idCV", a));
            // The download link is a backslash path ending in PDFs\<id>.pdf.
            Assert.EndsWith("PDFs\\" + a + ".pdf", (string)pdf["downloadLink"]);
            // The PDF is read as ASCII so its literal text can be searched. In "Ingl\351s
            // \(Avanzado\)", é is written as an octal PDF string escape and the parentheses are
            // escaped.
            string texto = Encoding.ASCII.GetString(c.Get("/Repositorio/PDFs/" + a + ".pdf").Content.ReadAsByteArrayAsync().Result);
            Assert.StartsWith("%PDF", texto);
            foreach (string s in new[] { "Lucia " + ape, "Acme Legal", "UBA", "Abogada", "Ingl\\351s \\(Avanzado\\)" })
                Assert.Contains(s, texto);

            // Generado dos veces el mismo día sin descargarlo, el segundo zip reemplaza al primero.
            Assert.Equal(true, c.Json("/CV/GenerarComprimidoPDF", ("Apellido", ape + "Dos"))["Result"]);
            // Filtering by ape also matches the surname ape + "Dos", because ape is its prefix, so
            // this zip holds two PDFs.
            var zip = c.Json("/CV/GenerarComprimidoPDF", ("Apellido", ape));
            var entradas = Zip(c.Get("/CV/ExportarComprimidoPDF?nombreComprimido=" + zip["archivo"]).Content.ReadAsByteArrayAsync().Result);
            Assert.Equal(2, entradas.Count);
            Assert.Contains("Martin " + ape + "Dos", Encoding.ASCII.GetString(entradas.Single(e => e.Key.EndsWith(b + ".pdf")).Value));
            Assert.Contains("Acme Legal", Encoding.ASCII.GetString(entradas.Single(e => e.Key.EndsWith(a + ".pdf")).Value));

            // The Excel token is returned under nombreFile.
            string token = (string)c.Json("/CV/GenerarExcelCompletoCSV", ("Apellido", ape))["nombreFile"];
            using (var xls = new ExcelPackage(new MemoryStream(c.Get("/CV/ExportarExcelCompleto?token=" + token).Content.ReadAsByteArrayAsync().Result)))
            {
                var hoja = xls.Workbook.Worksheets[1];
                // Rows 2 to 5 are scanned for the first name, since row order is not fixed.
                var fila = Enumerable.Range(2, 4).Single(r => (string)hoja.Cells[r, 1].Value == "Lucia");
                // For Lucia, the language is in column 11, the institute in column 13 and the
                // company in column 18.
                Assert.Equal("Inglés", hoja.Cells[fila, 11].Value);
                Assert.Equal("UBA", hoja.Cells[fila, 13].Value);
                Assert.Equal("Acme Legal", hoja.Cells[fila, 18].Value);
                Assert.Contains(Enumerable.Range(2, 4), r => (string)hoja.Cells[r, 1].Value == "Martin");
            }
        }

        /// <summary>
        /// Reads entries from the ZIP local file headers rather than from the central directory. At
        /// each header, it takes the compression method at offset 8, the compressed size at 18, and
        /// the name and extra-field lengths at 26 and 28. The data starts 30 bytes plus those two
        /// lengths past the header.
        /// </summary>
        private static Dictionary<string, byte[]> Zip(byte[] z)
        {
            var r = new Dictionary<string, byte[]>();
            for (int p = 0; p + 4 <= z.Length && BitConverter.ToUInt32(z, p) == 0x04034b50;)
            {
                int metodo = BitConverter.ToUInt16(z, p + 8), tam = BitConverter.ToInt32(z, p + 18);
                int n = BitConverter.ToUInt16(z, p + 26), extra = BitConverter.ToUInt16(z, p + 28);
                Stream datos = new MemoryStream(z, p + 30 + n + extra, tam), salida = new MemoryStream();
                (metodo == 8 ? new DeflateStream(datos, CompressionMode.Decompress) : datos).CopyTo(salida);
                r[Encoding.UTF8.GetString(z, p + 30, n)] = ((MemoryStream)salida).ToArray();
                // Moves past the data to the next header. The loop ends at the first four bytes
                // that are not a local header signature, such as the start of the central
                // directory.
                p += 30 + n + extra + tam;
            }
            return r;
        }
    }
}
