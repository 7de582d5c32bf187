/*
 * Checks the read-only lists of contacts, subscriptions, registrations, shares and searches by
 * inserting rows straight into MySQL and reading them back through the grids and spreadsheet
 * exports. Sql runs a statement with positional parameters; Excel asks for an export token and
 * then downloads and flattens the workbook; Columna pulls one field from grid rows. Every inserted
 * row is timed relative to Dia, and the date filters are given as D(n) strings, so assertions
 * depend on that single shared day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySqlConnector;
using OfficeOpenXml;
using Xunit;

namespace BackendPortal.Tests
{
    /// <summary>
    /// Listas que llena el sitio público: las filas se insertan con SQL en un día propio de cada corrida.
    /// </summary>
    public class ListasTests
    {
        /// <summary>
        /// Up to 24,999 days, about 68 years, after the base day, picked once when the class is
        /// first used and shared by all its facts.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(1950, 1, 1).AddDays(new Random().Next(0, 25000));
        /// <summary>
        /// Formats Dia plus dias as yyyy-MM-dd: D(0) is Dia itself and D(-1) the day before.
        /// </summary>
        private static string D(int dias) { return Dia.AddDays(dias).ToString("yyyy-MM-dd"); }

        private static void Sql(string sql, params object[] valores)
        {
            using (var cn = new MySqlConnection(Cliente.CadenaConexion))
            {
                cn.Open();
                var cmd = new MySqlCommand(sql, cn);
                for (int i = 0; i < valores.Length; i++) cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                cmd.ExecuteNonQuery();
            }
        }

        private static List<string> Excel(Cliente c, string url, params (string, object)[] campos)
        {
            // Export is two steps: the POST must report success and return a token, then a GET
            // downloads the file.
            var j = c.Json(url, campos);
            Assert.Equal(true, j["success"]);
            // The controller is taken from url.Split('/')[1]: for
            // "/Contacto/GenerarExcelCompletoContactos" index 0 is empty and index 1 is
            // "Contacto".
            var r = c.Get("/" + url.Split('/')[1] + "/ExportarExcelCompleto?token=" + j["token"]);
            using (var p = new ExcelPackage(new MemoryStream(r.Content.ReadAsByteArrayAsync().Result)))
            {
                var hoja = p.Workbook.Worksheets[1];
                // Every cell of the sheet, header included, becomes a string, so callers can check
                // column titles and values alike.
                return hoja.Cells.Select(x => Convert.ToString(x.Value)).ToList();
            }
        }

        private static List<string> Columna(List<Dictionary<string, object>> filas, string col)
        {
            // Convert.ToString turns a null field into an empty string; a missing key throws.
            return filas.Select(f => Convert.ToString(f[col])).ToList();
        }

        [Fact]
        public void Contacto_GrillaPorFechas_IncluyeTodoElDiaHasta_YExporta()
        {
            var c = new Cliente();
            string e1 = Cliente.Unico("c1") + "@x.com", e2 = Cliente.Unico("c2") + "@x.com", e3 = Cliente.Unico("c3") + "@x.com";
            // Two rows fall on Dia at 09:00 and 23:30 and one two days later; the 23:30 row must
            // still be inside Hasta = D(0), so the filter covers the whole end day.
            Sql("INSERT INTO Control_Contactos (Nombre, Email, Asunto, FechaAlta) VALUES ('Ana', @p0, 'A', @p3), ('Juan', @p1, 'B', @p4), ('Luis', @p2, 'C', @p5)",
                e1, e2, e3, Dia.AddHours(9), Dia.AddHours(23.5), Dia.AddDays(2));
            var filas = c.Filas("/Contacto/LlenarJSONGrillaContacto", ("busqueda.FechaDesde", D(0)), ("busqueda.FechaHasta", D(0)));
            var mails = Columna(filas, "Email");
            Assert.Contains(e1, mails);
            Assert.Contains(e2, mails);
            Assert.DoesNotContain(e3, mails);
            // FechaAlta comes back as a plain date without the hour.
            Assert.Equal(D(0), filas.First(f => (string)f["Email"] == e1)["FechaAlta"]);
            // D(1) is the empty gap day for all three rows.
            Assert.DoesNotContain(Columna(c.Filas("/Contacto/LlenarJSONGrillaContacto", ("busqueda.FechaDesde", D(1)), ("busqueda.FechaHasta", D(1))), "Email"), m => m == e1 || m == e2 || m == e3);
            // With only Desde given, later rows are included.
            Assert.Contains(e3, Columna(c.Filas("/Contacto/LlenarJSONGrillaContacto", ("busqueda.FechaDesde", D(2))), "Email"));

            var celdas = Excel(c, "/Contacto/GenerarExcelCompletoContactos", ("busqueda.FechaDesde", D(0)), ("busqueda.FechaHasta", D(0)));
            Assert.Contains("Email", celdas);
            Assert.Contains(e2, celdas);
            // The export honours the same date range as the grid.
            Assert.DoesNotContain(e3, celdas);
        }

        [Fact]
        public void Suscripciones_YRegistraciones_SeparanSusFilas_YSeEliminanSoloSuscripciones()
        {
            var c = new Cliente();
            string s1 = Cliente.Unico("s1") + "@x.com", s2 = Cliente.Unico("s2") + "@x.com", r1 = Cliente.Unico("r1") + "@x.com", r2 = Cliente.Unico("r2") + "@x.com";
            // Subscriptions and registrations share online_users: the first insert fills Nombre,
            // Area and Fecha, the second FechaAltaDatos and privacy acceptance, and each grid must
            // keep to its own rows.
            Sql("INSERT INTO online_users (Nombre, Email, Area, Fecha) VALUES ('S', @p0, 'Tributario', @p2), ('S', @p1, 'Laboral', @p2)", s1, s2, Dia.AddHours(8));
            Sql("INSERT INTO online_users (Email, FechaAltaDatos, FechaEdicionDatos, AceptacionPrivacidad) VALUES (@p0, @p2, @p3, 1), (@p1, @p2, NULL, 0)",
                r1, r2, Dia.AddHours(10), Dia.AddDays(1));

            var susc = c.Filas("/Suscripciones/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(0)));
            Assert.Contains(s1, Columna(susc, "Email"));
            Assert.Contains(s2, Columna(susc, "Email"));
            Assert.DoesNotContain(r1, Columna(susc, "Email"));
            Assert.DoesNotContain(s1, Columna(c.Filas("/Suscripciones/LlenarJSONGrilla", ("FechaDesde", D(1)), ("FechaHasta", D(1))), "Email"));
            Assert.Contains("Laboral", Excel(c, "/Suscripciones/GetExcelContactsTemplate", ("FechaDesde", D(0)), ("FechaHasta", D(0))));

            var reg = c.Filas("/Registraciones/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(0)));
            var f1 = reg.Single(f => (string)f["Email"] == r1);
            // DobleCheck mirrors AceptacionPrivacidad, 1 as true and 0 as false; FechaEdicion is
            // the edit day, D(1).
            Assert.Equal(true, f1["DobleCheck"]);
            Assert.Equal(D(1), f1["FechaEdicion"]);
            Assert.Equal(false, reg.Single(f => (string)f["Email"] == r2)["DobleCheck"]);
            Assert.DoesNotContain(s1, Columna(reg, "Email"));
            // r1 was registered on Dia, so Desde D(1) excludes it even though it was edited on
            // D(1).
            Assert.DoesNotContain(r1, Columna(c.Filas("/Registraciones/LlenarJSONGrilla", ("FechaDesde", D(1))), "Email"));
            Assert.Contains(r2, Excel(c, "/Registraciones/GetExcelRegistrosTemplate", ("FechaDesde", D(0)), ("FechaHasta", D(0))));

            int id = (int)susc.Single(f => (string)f["Email"] == s1)["Id"];
            c.Get("/Suscripciones/DeleteById?id=" + id); // un enlace (GET) no borra
            // The POST deletes and returns delete true; a second POST returns false and leaves an
            // alert.
            Assert.Equal(true, c.Json("/Suscripciones/DeleteById", ("id", id))["delete"]);
            Assert.DoesNotContain(s1, Columna(c.Filas("/Suscripciones/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(0))), "Email"));
            Assert.Equal(false, c.Json("/Suscripciones/DeleteById", ("id", id))["delete"]);
            Assert.Contains("Error Al Eliminar El Registro", c.Alertas("Suscripciones"));
        }

        [Fact]
        public void Shares_GrillaExcelYBaja()
        {
            var c = new Cliente();
            string t1 = Cliente.Unico("Articulo"), t2 = Cliente.Unico("Novedad");
            // @p2 supplies the Fecha of both rows.
            Sql("INSERT INTO shares (Areas, Titulo, Emisor, Receptor, Comentario, Tipo, Fecha) VALUES ('1,2', @p0, 'e@x.com', 'r@x.com', 'Mira', 'Articulo', @p2), ('3', @p1, 'e@x.com', 'r@x.com', 'Lee', 'Novedad', @p2)",
                t1, t2, Dia.AddHours(12));
            var filas = c.Filas("/Shares/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(0)));
            var f1 = filas.Single(f => (string)f["Titulo"] == t1);
            Assert.Equal("1,2", f1["Areas"]);
            Assert.Equal(D(0), f1["Fecha"]);
            Assert.Contains(t2, Columna(filas, "Titulo"));
            // With only Hasta set to the day before Dia, the row is excluded.
            Assert.DoesNotContain(t1, Columna(c.Filas("/Shares/LlenarJSONGrilla", ("FechaHasta", D(-1))), "Titulo"));
            var celdas = Excel(c, "/Shares/GetExcelShares", ("FechaDesde", D(0)), ("FechaHasta", D(0)));
            Assert.Contains(t1, celdas);
            Assert.Contains(t2, celdas);

            Assert.Equal(true, c.Json("/Shares/DeleteById", ("id", f1["Id"]))["delete"]);
            Assert.DoesNotContain(t1, Columna(c.Filas("/Shares/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(0))), "Titulo"));
            Assert.Equal(false, c.Json("/Shares/DeleteById", ("id", f1["Id"]))["delete"]);
        }

        [Fact]
        public void Busquedas_GrillaPorFechasYExcel()
        {
            var c = new Cliente();
            string t1 = Cliente.Unico("impuestos"), t2 = Cliente.Unico("laboral");
            // The second search falls on the next day and has a null Email.
            Sql("INSERT INTO Control_Busquedas (Pais, Texto, Email, Ip, FechaAlta) VALUES ('AR', @p0, 'b@x.com', '10.0.0.1', @p2), ('UY', @p1, NULL, '10.0.0.2', @p3)",
                t1, t2, Dia.AddHours(1), Dia.AddDays(1));
            // The range D(0) to D(1) covers both days.
            var filas = c.Filas("/Busquedas/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(1)));
            Assert.Equal("AR", filas.Single(f => (string)f["Texto"] == t1)["Pais"]);
            Assert.Equal(D(1), filas.Single(f => (string)f["Texto"] == t2)["FechaAlta"]);
            // Narrowing to D(0) drops the next-day row.
            Assert.DoesNotContain(t2, Columna(c.Filas("/Busquedas/LlenarJSONGrilla", ("FechaDesde", D(0)), ("FechaHasta", D(0))), "Texto"));
            Assert.DoesNotContain(t1, Columna(c.Filas("/Busquedas/LlenarJSONGrilla", ("FechaDesde", D(2))), "Texto"));
            var celdas = Excel(c, "/Busquedas/GetExcelBusquedas", ("FechaDesde", D(0)), ("FechaHasta", D(0)));
            Assert.Contains(t1, celdas);
            Assert.Contains("10.0.0.1", celdas);
            Assert.DoesNotContain(t2, celdas);
        }
    }
}
