/*
 * Exercises the professional and practice-area admin endpoints end to end through Cliente, then
 * checks the results in the grid JSON those endpoints serve and directly through ProfesionalDAL,
 * AreaPracticaDAL, raw SQL and the files written to disk. Profesional builds the form fields for a
 * professional, and Alta posts them and recovers the new id by surname. Sql runs one parameterized
 * scalar statement, Articulo and HayArticulos seed and detect articles, and Correos reads back the
 * mail bodies saved on disk. Tests pick their own rows out by Cliente.Unico names, and most remove
 * or deactivate what they created at the end.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using BackendPortal.DAL;
using BackendPortal.Models;
using MySqlConnector;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace BackendPortal.Tests
{
    public class ProfesionalTests
    {
        /// <summary>
        /// Ends in a slash so file names can be appended directly; every file check below builds
        /// its path as this plus the initials plus a suffix.
        /// </summary>
        private const string DirProfesionales = "/var/lib/backendportal/Repositorio/Profesionales/";
        private const string DirMail = "/var/lib/backendportal/mail/";

        /// <summary>
        /// The 400×300 size is what the first test leans on: its _160 rendition is expected to be
        /// 120 high, which is 160 × 300 / 400 if the suffix is the width and the aspect ratio is
        /// kept.
        /// </summary>
        private static byte[] Png()
        {
            using (var img = new Image<Rgba32>(400, 300))
            using (var ms = new MemoryStream())
            {
                img.SaveAsPng(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Opens a new connection for each call, binds every (name, value) pair as a parameter and
        /// returns ExecuteScalar's first column of the first row. INSERT and UPDATE callers ignore
        /// that result.
        /// </summary>
        private static object Sql(string sql, params (string, object)[] p)
        {
            using (var cn = new MySqlConnection(Cliente.CadenaConexion))
            using (var cmd = new MySqlCommand(sql, cn))
            {
                cn.Open();
                foreach (var (k, v) in p) cmd.Parameters.AddWithValue(k, v);
                return cmd.ExecuteScalar();
            }
        }

        private static bool HayArticulos()
        {
            // Looks in information_schema for the articles table in the current schema
            // (DATABASE()). The article and mail checks are skipped when it is absent.
            return Convert.ToInt32(Sql("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'publications_article'")) > 0;
        }

        private static void Articulo(string titulo, string autores, int activo = 1)
        {
            // Autores holds author ids as text, either one id or a comma-separated list such as
            // "a, b". The fixed pub_date is the value the later Date assertion compares against.
            Sql("INSERT INTO publications_article (title_es, pub_date, Activo, Autores, featured, priorizar) VALUES (@t, '2024-05-10', @a, @au, 0, 0)",
                ("@t", titulo), ("@a", activo), ("@au", autores));
        }

        /// <summary>Cuerpo (decodificado) de los correos escritos desde 'desde' que nombran el texto.</summary>
        private static List<string> Correos(DateTime desde, string texto)
        {
            // Keeps only .eml files written at or after desde, comparing UTC times on both sides.
            // Each file is split at its first blank line into headers and body. If the header
            // block mentions base64 anywhere, the body's line breaks are removed and it is decoded
            // as UTF-8. Only bodies that contain texto are returned.
            return Directory.GetFiles(DirMail, "*.eml").Where(f => File.GetLastWriteTimeUtc(f) >= desde).Select(f =>
            {
                // The count of 2 splits only at the first blank line, so blank lines inside the
                // body stay in partes[1].
                var partes = File.ReadAllText(f).Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None);
                return partes[0].Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(partes[1].Replace("\r\n", ""))) : partes[1];
            }).Where(b => b.Contains(texto)).ToList();
        }

        /// <summary>
        /// The order of the entries is fixed and callers replace them by index: 0 modo, 2
        /// last_name, 3 kind, 7 initials, 9 Idiomas. Inserting or reordering fields breaks the
        /// campos[9] replacement in the first test.
        /// </summary>
        private static List<(string, object)> Profesional(string modo, string apellido, string iniciales, string rol = "partner")
        {
            return new List<(string, object)> { ("modo", modo), ("profesional.first_name", "Carla"), ("profesional.last_name", apellido),
                ("profesional.kind", rol), ("profesional.email", "carla@test.com"), ("profesional.phone", "555-1234"),
                ("profesional.gender", "F"), ("profesional.initials", iniciales), ("profesional.AreasPracticas", "1,2"),
                ("profesional.Idiomas", "1,2"), ("profesional.entry_date", "2020-03-01") };
        }

        /// <summary>
        /// Single throws if no grid row, or more than one, has this last name, so apellido must not
        /// be shared with any other row.
        /// </summary>
        private static int Alta(Cliente c, List<(string, object)> campos, string apellido)
        {
            Assert.Equal(true, c.Json("/Profesional/GuardarProfesional", campos.ToArray())["success"]);
            return (int)c.Filas("/Profesional/LlenarJSONGrillaProfesional").Single(f => (string)f["last_name"] == apellido)["id"];
        }

        [Fact]
        public void Profesional_AltaConFotoYVCard_Edicion_YDatoFaltante()
        {
            var c = new Cliente();
            string ape = Cliente.Unico("Ruiz"), ini = Cliente.Unico("T");
            var campos = Profesional("ALTA", ape, ini);
            // The picture goes as bare bytes, while the vCard below goes as a (file name, bytes)
            // pair.
            campos.Add(("profesional.PictureUpload", Png()));
            campos.Add(("profesional.VCardUpload", ("c.vcf", Encoding.UTF8.GetBytes("BEGIN:VCARD\r\nFN:Carla\r\nEND:VCARD\r\n"))));
            int id = Alta(c, campos, ape);

            // Stored names come from the initials plus an extension, not from the uploaded name
            // "c.vcf".
            var p = ProfesionalDAL.GetProfesionalByID(id);
            Assert.Equal(ini + ".png", p.picture);
            Assert.Equal(ini + ".vcf", p.vcard);
            Assert.Equal("1,2", p.Idiomas);
            Assert.Equal(new DateTime(2020, 3, 1), p.entry_date);
            Assert.True(File.Exists(DirProfesionales + ini + ".vcf"));
            // Each of the four sizes must exist in both PNG and WebP form, which makes eight files
            // per picture.
            foreach (var r in new[] { 160, 288, 416, 800 })
                Assert.True(File.Exists(DirProfesionales + ini + "_" + r + ".png") && File.Exists(DirProfesionales + ini + "_" + r + ".webp"));
            using (var img = Image.Load(DirProfesionales + ini + "_160.png"))
                Assert.Equal(120, img.Height);
            // For an existing id the modal switches to EDICION and carries the current picture
            // name as a field value.
            string modal = c.Html("/Profesional/ModalProfesional", ("idProfesional", id));
            Assert.Contains("value=\"EDICION\"", modal);
            Assert.Contains("value=\"" + ini + ".png\"", modal);

            // Same initials, surname with an "x" appended, and the role changed to consultant.
            campos = Profesional("EDICION", ape + "x", ini, "consultant");
            // Index 9 is profesional.Idiomas in the list Profesional builds.
            campos[9] = ("profesional.Idiomas", "3");
            // The stored picture and vCard names are sent back with no upload, and the picture
            // name must stay as it was.
            campos.AddRange(new (string, object)[] { ("profesional.id", id), ("profesional.picture", p.picture), ("profesional.vcard", p.vcard) });
            Assert.Equal(true, c.Json("/Profesional/GuardarProfesional", campos.ToArray())["success"]);
            p = ProfesionalDAL.GetProfesionalByID(id);
            Assert.Equal("consultant", p.kind);
            Assert.Equal(ini + ".png", p.picture);
            Assert.Equal("3", p.Idiomas);
            // The slug is rebuilt from the first name plus the new surname.
            Assert.Equal(BackendPortal.Controllers.Tools.GenerarSlug("Carla " + ape + "x"), p.slug);

            // An empty surname is rejected, and the alert goes to the modal.
            campos = Profesional("ALTA", "", Cliente.Unico("V"));
            Assert.Equal(false, c.Json("/Profesional/GuardarProfesional", campos.ToArray())["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
            ProfesionalDAL.EliminarProfesional(new BackendPortal.Models.DTO.ProfesionalDTO { id = id, UsuarioEdicion = "test" });

            // Si la vCard no se puede guardar, el alta no queda: otro intento no la duplica.
            string ape2 = Cliente.Unico("Ruiz"), ini2 = Cliente.Unico("W");
            // A directory at the path where the vCard file would be written makes that write fail.
            Directory.CreateDirectory(DirProfesionales + ini2 + ".vcf");
            campos = Profesional("ALTA", ape2, ini2);
            campos.Add(("profesional.VCardUpload", ("c.vcf", new byte[] { 66 })));
            Assert.Equal(false, c.Json("/Profesional/GuardarProfesional", campos.ToArray())["success"]);
            Assert.DoesNotContain(c.Filas("/Profesional/LlenarJSONGrillaProfesional"), f => (string)f["last_name"] == ape2);
        }

        [Fact]
        public void Profesional_Combos()
        {
            var c = new Cliente();
            // The identif value becomes the control's name attribute, as the Idiomas combo shows
            // on the next line.
            Assert.Contains("value=\"external\"", c.Html("/Profesional/LlenarRoles", ("identif", "profesional.kind")));
            Assert.Contains("name=\"profesional.Idiomas\"", c.Html("/Profesional/LlenarIdiomas", ("identif", "profesional.Idiomas")));
            // Language labels are HTML-encoded, and they appear whatever identif is given.
            Assert.Contains("Ingl&#233;s", c.Html("/Profesional/LlenarIdiomas", ("identif", "x")));
            string ape = Cliente.Unico("Combo");
            int id = Alta(c, Profesional("ALTA", ape, Cliente.Unico("C")), ape);
            // A new professional appears as an option in all three combos, including the
            // practice-area responsible list.
            foreach (var url in new[] { "/Profesional/LlenarProfesionales", "/Profesional/LlenarComboSpeakers", "/AreaPractica/LlenarResponsables" })
                Assert.Contains("value=\"" + id + "\"", c.Html(url, ("identif", "x")));
            Assert.Equal(true, c.Json("/Profesional/EliminarProfesional", ("idProfesional", id))["success"]);
            Assert.DoesNotContain("value=\"" + id + "\"", c.Html("/Profesional/LlenarProfesionales", ("identif", "x")));
        }

        [Fact]
        public void Profesional_HabilitarYEliminar_AvisanArticulosSinAutor()
        {
            var c = new Cliente();
            string ape = Cliente.Unico("Ext");
            // For an external professional the picture name comes from a lowercase prefix and the
            // id, not the initials: id 42 gives ext-42.png.
            var campos = Profesional("ALTA", ape, "EXT", "external");
            campos.Add(("profesional.PictureUpload", Png()));
            int id = Alta(c, campos, ape);
            Assert.Equal("ext-" + id + ".png", ProfesionalDAL.GetProfesionalByID(id).picture);

            string titulo = Cliente.Unico("Articulo solo ");
            bool articulos = HayArticulos();
            // The article names only this professional as author, written as the id in text form.
            if (articulos) Articulo(titulo, id.ToString());
            // Taken after seeding, so only mails from the following enable and delete steps are
            // counted.
            var desde = DateTime.UtcNow;

            Assert.Equal(true, c.Json("/Profesional/HabilitarProfesional", ("idProfesional", id), ("habilitado", 0))["success"]);
            Assert.Equal(0, c.Filas("/Profesional/LlenarJSONGrillaProfesional").Single(f => (int)f["id"] == id)["visible"]);
            Assert.Contains("Deshabilitado.", c.Alertas("Profesional"));
            // Disabling sends exactly one mail naming the article's title.
            if (articulos) Assert.Single(Correos(desde, titulo));

            Assert.Equal(true, c.Json("/Profesional/HabilitarProfesional", ("idProfesional", id), ("habilitado", 1))["success"]);
            Assert.Equal(1, ProfesionalDAL.GetProfesionalByID(id).visible);

            Assert.Equal(true, c.Json("/Profesional/EliminarProfesional", ("idProfesional", id))["success"]);
            Assert.DoesNotContain(c.Filas("/Profesional/LlenarJSONGrillaProfesional"), f => (int)f["id"] == id);
            // Without the articles table the delete is still checked, but the mail count and the
            // cleanup are skipped.
            if (!articulos) return;
            // Two mails in total, one from the disable and one from the delete, so re-enabling
            // must not add a mail naming the title.
            Assert.Equal(2, Correos(desde, titulo).Count);
            // The seeded article is deactivated, not deleted.
            Sql("UPDATE publications_article SET Activo = 0 WHERE title_es = @t", ("@t", titulo));
        }

        [Fact]
        public void ChequearPublicacionesAutor_SoloArticulosActivosSinOtroAutorActivo()
        {
            if (!HayArticulos()) return; // la tabla de artículos es de otra sección
            string ape = Cliente.Unico("Chk"), t = Cliente.Unico("chk");
            var c = new Cliente();
            int a = Alta(c, Profesional("ALTA", ape, "A"), ape);
            int b = Alta(c, Profesional("ALTA", ape + "b", "B"), ape + "b");
            // Three articles: one by a alone, one shared with b, and one by a but inactive.
            Articulo(t + "-solo", a.ToString());
            Articulo(t + "-ambos", a + ", " + b);
            Articulo(t + "-inactivo", a.ToString(), 0);

            // While a is enabled, nothing is reported for it.
            Assert.Empty(ProfesionalDAL.ChequearPublicacionesAutor(a));
            ProfesionalDAL.HabilitarProfesional(a, 0);
            var lista = ProfesionalDAL.ChequearPublicacionesAutor(a);
            // With a disabled, only the solo article is listed: the shared one still has b active
            // and the inactive one never counts.
            Assert.Equal(new[] { t + "-solo" }, lista.Select(x => x.Title).ToArray());
            Assert.Equal(new DateTime(2024, 5, 10), lista[0].Date);
            ProfesionalDAL.HabilitarProfesional(b, 0);
            // Once b is disabled too, the shared article counts as well, giving two, and the
            // inactive one is still left out.
            Assert.Equal(2, ProfesionalDAL.ChequearPublicacionesAutor(a).Count);
            // The LIKE prefix deactivates all three seeded articles together.
            Sql("UPDATE publications_article SET Activo = 0 WHERE title_es LIKE @t", ("@t", t + "%"));
            ProfesionalDAL.EliminarProfesional(new BackendPortal.Models.DTO.ProfesionalDTO { id = a, UsuarioEdicion = "test" });
            ProfesionalDAL.EliminarProfesional(new BackendPortal.Models.DTO.ProfesionalDTO { id = b, UsuarioEdicion = "test" });
        }

        [Fact]
        public void AreaPractica_AltaConItems_EdicionLosReemplaza_YBaja()
        {
            var c = new Cliente();
            string nombre = Cliente.Unico("Ambiental ");
            // Items.Index values name the bracket key of each item (a, b, c), so items bind
            // without sequential indexes. Items b and c have no English text.
            var campos = new List<(string, object)> { ("modo", "ALTA"), ("areaPractica.name_es", nombre), ("areaPractica.parent_id", 1),
                ("areaPractica.Responsables", "1,2"), ("areaPractica.description_es", "Asesoramiento"),
                ("Items.Index", "a"), ("Items[a].Item_es", "Auditorías"), ("Items[a].Item_en", "Audits"),
                ("Items.Index", "b"), ("Items[b].Item_es", "Permisos"), ("Items.Index", "c"), ("Items[c].Item_es", "Litigios") };
            Assert.Equal(true, c.Json("/AreaPractica/GuardarAreaPractica", campos.ToArray())["success"]);
            var fila = c.Filas("/AreaPractica/LlenarJSONGrillaAreaPractica").Single(f => (string)f["name_es"] == nombre);
            int id = (int)fila["id"];
            // parent_id 1 is expected to be an existing area named Societario.
            Assert.Equal("Societario", fila["AreaPracticaPadreNombre"]);
            Assert.Equal(BackendPortal.Controllers.Tools.GenerarSlug(nombre), fila["slug"]);
            Assert.Contains("value=\"" + id + "\"", c.Html("/AreaPractica/LlenarAreasPracticas", ("identif", "x")));
            string modal = c.Html("/AreaPractica/ModalAreaPractica", ("idAreaPractica", id));
            Assert.Contains("Permisos", modal);
            // Splitting on the marker gives one more piece than there are occurrences, so three
            // items give four pieces and a count of three.
            Assert.Equal(3, modal.Split(new[] { "name=\"Items.Index\"" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("Items.Index", c.Html("/AreaPractica/AgregarItem"));

            // The edit omits parent_id and sends two new items. The stored parent becomes null and
            // the items are replaced as a whole, in the order they were posted.
            campos = new List<(string, object)> { ("modo", "EDICION"), ("areaPractica.id", id), ("areaPractica.name_es", nombre),
                ("areaPractica.description_es", "Asesoramiento"), ("Items.Index", "x"), ("Items[x].Item_es", "Energía"),
                ("Items.Index", "y"), ("Items[y].Item_es", "Permisos"), ("Items[y].Item_en", "Permits") };
            Assert.Equal(true, c.Json("/AreaPractica/GuardarAreaPractica", campos.ToArray())["success"]);
            Assert.Equal(new[] { "Energía", "Permisos" }, AreaPracticaDAL.GetItemsByArea(id).Select(i => i.Item_es).ToArray());
            Assert.Null(AreaPracticaDAL.GetAreaPracticaByID(id).parent_id);

            // campos[2] is name_es. An empty name is rejected and the stored name stays as it was.
            campos[2] = ("areaPractica.name_es", "");
            Assert.Equal(false, c.Json("/AreaPractica/GuardarAreaPractica", campos.ToArray())["success"]);
            Assert.Equal(nombre, AreaPracticaDAL.GetAreaPracticaByID(id).name_es);
            campos[2] = ("areaPractica.name_es", nombre);

            // campos[1] is the id. An id of -1 gives the edit-specific alert, not the form-data
            // one.
            campos[1] = ("areaPractica.id", -1);
            Assert.Equal(false, c.Json("/AreaPractica/GuardarAreaPractica", campos.ToArray())["success"]);
            Assert.Contains("Error en la edición de la área práctica.", c.Alertas("Modal"));

            Assert.Equal(true, c.Json("/AreaPractica/EliminarAreaPractica", ("idAreaPractica", id))["success"]);
            Assert.DoesNotContain(c.Filas("/AreaPractica/LlenarJSONGrillaAreaPractica"), f => (int)f["id"] == id);
            Assert.DoesNotContain("value=\"" + id + "\"", c.Html("/AreaPractica/LlenarAreasPracticas", ("identif", "x")));
        }

        [Fact]
        public void InsertItems_SiUnItemFalla_ConservaLosAnteriores()
        {
            // On success, InsertAreaPractica fills area.id, which is read back through .Value on
            // the next line.
            var area = new BackendPortal.Models.DTO.AreaPracticaDTO { name_es = Cliente.Unico("Tx "), description_es = "x", UsuarioAlta = "test" };
            Assert.True(AreaPracticaDAL.InsertAreaPractica(area));
            int id = area.id.Value;
            AreaPracticaDAL.InsertItems(new List<AreaPracticaItem> { new AreaPracticaItem { Item_es = "uno" }, new AreaPracticaItem { Item_es = "dos" } }, id);

            // The 70,000-character item makes the call throw. Afterwards neither "tres" nor any
            // change to "uno" and "dos" may remain, so the batch is all or nothing.
            var malos = new List<AreaPracticaItem> { new AreaPracticaItem { Item_es = "tres" }, new AreaPracticaItem { Item_es = new string('x', 70000) } };
            Assert.ThrowsAny<Exception>(() => AreaPracticaDAL.InsertItems(malos, id));
            Assert.Equal(new[] { "uno", "dos" }, AreaPracticaDAL.GetItemsByArea(id).Select(i => i.Item_es).ToArray());

            // An empty list clears the area's items, which shows that InsertItems replaces rather
            // than appends.
            AreaPracticaDAL.InsertItems(new List<AreaPracticaItem>(), id);
            Assert.Empty(AreaPracticaDAL.GetItemsByArea(id));
            AreaPracticaDAL.EliminarAreaPractica(area);
        }
    }
}
