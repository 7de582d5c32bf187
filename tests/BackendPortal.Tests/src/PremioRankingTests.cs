/*
 * Runs one lifecycle test twice, for Premio and for Ranking, with the differing names supplied by
 * InlineData. The guardar lambda builds the Guardar form from the DTO prefix plus extra key/value
 * pairs. buscar reduces the grid to the two test titles in grid order. Two records are created, A
 * in an earlier year and B in a later one. Both are then searched, edited, hidden, exported by
 * year and deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeOpenXml;
using Xunit;

namespace BackendPortal.Tests
{
    public class PremioRankingTests
    {
        // Premio y Ranking son gemelos: cambian el prefijo del DTO, la clave del resultado, la acción de borrado,
        // la exportación, el nombre de la imagen y las claves de alertas.
        [Theory]
        [InlineData("Premio", "Premio", "Resultado", "EliminarPremioById", "GenerarExcelCompletoPremio", "Premios_", "Premios")]
        [InlineData("Ranking", "Ranking", "success", "EliminarRankingById", "GenerarExcelCompletoRanking", "Reconocimientos_", "Reconocimientos")]
        public void AltaConImagen_Busqueda_Edicion_Visible_Excel_YBaja(string ctl, string dto, string ok, string eliminar, string excel, string img, string clave)
        {
            var c = new Cliente();
            Assert.Contains("value=\"" + DateTime.Now.Year + "\"", c.Html("/" + ctl + "/Modal"));
            // Collects the numeric option values of the area combo; at least two areas must exist,
            // since areas[1] is used.
            var areas = Regex.Matches(c.Html("/" + ctl + "/LlenarAreas", ("identif", "Areas")), "value=\"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            string a = Cliente.Unico(ctl + " A "), b = Cliente.Unico(ctl + " B ");

            // extra is a flat array of alternating names and values: index 0 names the field whose
            // value is index 1, and so on.
            Func<string, int, string, object[], Dictionary<string, object>> guardar = (modo, anio, titulo, extra) =>
            {
                var campos = new List<(string, object)> { ("Modo", modo), (dto + ".Title_Es", titulo), (dto + ".Title_En", "EN " + titulo),
                    (dto + ".Year", anio), (dto + ".Order", 1) };
                for (int i = 0; i < extra.Length; i += 2) campos.Add(((string)extra[i], extra[i + 1]));
                return c.Json("/" + ctl + "/Guardar", campos.ToArray());
            };
            var alta = guardar("ALTA", 1991, a, new object[] { dto + ".Areas", areas[0], dto + ".Diversidad", "true", dto + ".ImageUpload", SlideNewsOfertaTests.Png });
            Assert.Equal(true, alta[ok]);
            Assert.Equal(true, guardar("ALTA", 1993, b, new object[] { dto + ".Areas", areas[1] })[ok]);
            // The creation alert is stored under Modal plus the alert key.
            Assert.Contains("Registro Agregado Con", c.Alertas("Modal" + clave));

            Func<(string, object)[], List<string>> buscar = filtros => c.Filas("/" + ctl + "/LlenarJSONGrilla", filtros)
                .Select(f => (string)f["Title"]).Where(t => t == a || t == b).ToList();
            // Unfiltered, B (the later year) comes before A, so the grid lists newer years first.
            Assert.Equal(new[] { b, a }, buscar(new (string, object)[0]));
            // Each filter must keep exactly one of the two: the lower bound past A's year, the
            // upper bound at its end, Diversidad set only on A, and B's area.
            Assert.Equal(new[] { b }, buscar(new[] { ("FechaDesde", (object)"1992-01-01") }));
            Assert.Equal(new[] { a }, buscar(new[] { ("FechaHasta", (object)"1991-12-31") }));
            Assert.Equal(new[] { a }, buscar(new[] { ("Diversidad", (object)"true") }));
            Assert.Equal(new[] { b }, buscar(new[] { ("Areas", (object)areas[1]) }));
            Assert.Contains("value=\"1991\"", c.Html("/" + ctl + "/LlenarFechas", ("identif", "AnioDesde")));

            var filaA = c.Filas("/" + ctl + "/LlenarJSONGrilla").Single(f => (string)f["Title"] == a);
            int idA = (int)filaA["Id"], idB = (int)c.Filas("/" + ctl + "/LlenarJSONGrilla").Single(f => (string)f["Title"] == b)["Id"];
            // The new id is returned under id for Ranking and ultimoid for Premio, and must match
            // the grid.
            if (ctl == "Ranking") Assert.Equal(idA, alta["id"]); else Assert.Equal(idA, alta["ultimoid"]);
            string modalA = c.Html("/" + ctl + "/Modal", ("id", idA));
            Assert.Contains("value=\"" + img + idA + ".jpg\"", modalA);
            Assert.Contains("data-valor=\"" + areas[0] + "\"", modalA);
            // Both variants write their 640 WebP copy under the Premios folder, named with the
            // image prefix and id.
            Assert.True(File.Exists("/var/lib/backendportal/Repositorio/Premios/" + img + idA + "_640.webp"));

            Assert.Equal(true, guardar("EDICION", 1994, b + " ed", new object[] { dto + ".Id", idB, dto + ".Areas", areas[1] })[ok]);
            var filaB = c.Filas("/" + ctl + "/LlenarJSONGrilla").Single(f => (int)f["Id"] == idB);
            Assert.Equal(b + " ed", filaB["Title"]);
            Assert.Equal(1994, filaB["Year"]);

            // Sin título en inglés el modelo no es válido: no se guarda nada.
            Assert.Equal(false, c.Json("/" + ctl + "/Guardar", ("Modo", "ALTA"), (dto + ".Title_Es", a + "x"), (dto + ".Year", 1991), (dto + ".Order", 1))[ok]);
            Assert.DoesNotContain(c.Filas("/" + ctl + "/LlenarJSONGrilla"), f => (string)f["Title"] == a + "x");

            Assert.Equal(true, c.Json("/" + ctl + "/SetVisible", ("id", idA), ("state", 0))[ok]);
            Assert.Contains("Cambio Realizado Con", c.Alertas(clave));
            // Hidden rows stay in the grid with Visible 0.
            Assert.Equal(0, c.Filas("/" + ctl + "/LlenarJSONGrilla").Single(f => (int)f["Id"] == idA)["Visible"]);

            // La exportación aplica el filtro de fechas y se descarga con el token.
            var gen = c.Json("/" + ctl + "/" + excel, ("FechaDesde", "1991-01-01"), ("FechaHasta", "1991-12-31"));
            Assert.Equal(true, gen["success"]);
            var xlsx = c.Get("/" + ctl + "/ExportarExcelCompleto?token=" + gen["token"]).Content.ReadAsByteArrayAsync().Result;
            using (var p = new ExcelPackage(new MemoryStream(xlsx)))
            {
                var hoja = p.Workbook.Worksheets[1];
                // Reads every cell of the used range as a string, so titles are compared exactly.
                var textos = hoja.Cells[1, 1, hoja.Dimension.End.Row, hoja.Dimension.End.Column].Select(x => Convert.ToString(x.Value)).ToList();
                Assert.Contains(a, textos);
                // B's year lies outside the bounded year, so the export holds A but not B.
                Assert.DoesNotContain(b + " ed", textos);
            }
            // The same token returns an empty body the second time, so each token serves one
            // download.
            Assert.Empty(c.Get("/" + ctl + "/ExportarExcelCompleto?token=" + gen["token"]).Content.ReadAsByteArrayAsync().Result);

            Assert.Equal(true, c.Json("/" + ctl + "/" + eliminar, ("id", idA))[ok]);
            Assert.DoesNotContain(c.Filas("/" + ctl + "/LlenarJSONGrilla"), f => (int)f["Id"] == idA);
            // A second delete of A fails.
            Assert.Equal(false, c.Json("/" + ctl + "/" + eliminar, ("id", idA))[ok]);
            // B is deleted too; the result is not asserted.
            c.Json("/" + ctl + "/" + eliminar, ("id", idB));
        }
    }
}
