/*
 * Checks the site settings tabs and the international links admin through Cliente. Saved values
 * are read back from the HTML each page renders and, where no grid exists, straight from the
 * database with Escalar. Several tabs save different columns, so the tests check both that a value
 * comes back on its own page and that it does not show up on another. Uploaded files are checked
 * on disk under Repositorio, with names built from the tab or entity name and the id.
 */
using System.IO;
using System.Linq;
using System.Text;
using MySqlConnector;
using Xunit;

namespace BackendPortal.Tests
{
    public class VariosVinculosTests
    {
        private const string Repositorio = "/var/lib/backendportal/Repositorio/";

        /// <summary>
        /// Converts the first column of the first row to int. For an UPDATE, ExecuteScalar gives
        /// null, which Convert.ToInt32 turns into 0.
        /// </summary>
        private static int Escalar(string sql)
        {
            using (var cn = new MySqlConnection(Cliente.CadenaConexion))
            {
                cn.Open();
                return System.Convert.ToInt32(new MySqlCommand(sql, cn).ExecuteScalar());
            }
        }

        [Fact]
        public void Solapas_GuardanLosTextos_YAlReabrirLosMuestran()
        {
            var c = new Cliente();
            string v = Cliente.Unico("t");
            // Each entry holds the page name, its save action and one field to fill. The value is
            // the tab name plus v, so every tab's text is distinct.
            var solapas = new[] {
                ("Contacto", "GuardarTabContacto", "contactoDTO.contact_mails"),
                ("PerfilDeEstudio", "GuardarTabPerfilDeEstudio", "perfilDeEstudioDTO.company_profile_en"),
                ("Probono", "GuardarTabProbono", "probonoDTO.probono_es"),
                ("AvisoLegal", "GuardarTabAvisoLegal", "avisoLegalDTO.legal_en"),
                ("Historia", "GuardarHistoria", "historiaDTO.historia_es"),
                ("TextosMeta", "GuardarTabTextosMeta", "textosMetaDTO.meta_title_en_home") };
            foreach (var (tab, accion, campo) in solapas)
            {
                // Only one field of the tab is posted on each save.
                Assert.Equal(true, c.Json("/Varios/" + accion, (campo, tab + v))["success"]);
                Assert.Contains(tab + v, c.Html("/Varios/" + tab));
            }
            // The alert is checked once, after all six saves.
            Assert.Contains("Editado exitoso.", c.Alertas("Varios"));
        }

        [Fact]
        public void Oportunidades_YPaneles_GuardanSusPanelOportunidadesEnColumnasDistintas()
        {
            var c = new Cliente();
            string o = Cliente.Unico("o"), p = Cliente.Unico("p");
            Assert.Equal(true, c.Json("/Varios/GuardarTabOportunidades", ("oportunidadesDTO.panel_oportunidades_es", o),
                ("oportunidadesDTO.video", "https://v/" + o), ("oportunidadesDTO.jovenes_en", "j" + o))["success"]);
            // Ten panel names, each with an _es and an _en field, make 20 fields. Values look like
            // "areas"+p and "areasen"+p.
            var paneles = new[] { "contacto", "institucional", "profesionales", "areas", "publicaciones", "novedades", "oportunidades", "buscador", "gallery", "mapsite" }
                .SelectMany(n => new[] { ("panelesDTO.panel_" + n + "_es", (object)(n + p)), ("panelesDTO.panel_" + n + "_en", (object)(n + "en" + p)) }).ToArray();
            Assert.Equal(true, c.Json("/Varios/GuardarTabPaneles", paneles)["success"]);

            string op = c.Html("/Varios/Oportunidades"), pa = c.Html("/Varios/Paneles");
            Assert.Contains(">" + o + "<", op);
            Assert.Contains("https://v/" + o, op);
            Assert.Contains("j" + o, op);
            Assert.Contains("oportunidades" + p, pa);
            Assert.Contains("mapsiteen" + p, pa);
            // The value saved through the Oportunidades tab must not appear on the Paneles page.
            Assert.DoesNotContain(o, pa);

            // Un panel de más de 255 caracteres no pasa el modelo: alerta y nada guardado.
            Assert.Equal(false, c.Json("/Varios/GuardarTabPaneles", ("panelesDTO.panel_areas_es", new string('x', 256)))["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Varios"));
            // The earlier value is still shown, so nothing from the rejected save was stored.
            Assert.Contains("areas" + p, c.Html("/Varios/Paneles"));

            // El panel de oportunidades se muestra sin etiquetas, con todo su texto (el sitio público lo guarda con HTML).
            Escalar("UPDATE website_sitemisc SET panel_oportunidades_es = '<p class=\"a\">Uno</p> <b class=\"c\">Dos</b>' WHERE id = 1");
            // The Paneles page shows that text with its tags stripped and the space between the
            // words kept.
            Assert.Contains(">Uno Dos<", c.Html("/Varios/Paneles"));
        }

        [Fact]
        public void DoingBusinessYBrochure_SubenLosArchivos_YSinArchivoConservanLosNombres()
        {
            var c = new Cliente();
            string t = Cliente.Unico("d");
            // Each tuple gives the page and action suffix, the DTO prefix, the prefix of the
            // stored-name fields, the prefix of the upload fields and the text field.
            foreach (var (tab, dto, pdf, up, txt) in new[] {
                ("DoingBusiness", "doingBusinessDTO", "doing_business_pdf_", "doing_business_Upload_", "doing_business_txt_es"),
                ("Brochure", "brochureDTO", "brochure_", "brochure_Upload_", "brochure_txt_es") })
            {
                // Setting both stored names to viejo.pdf first lets the next step show that the
                // upload replaced them.
                Assert.Equal(true, c.Json("/Varios/GuardarTab" + tab, (dto + ".id", 1), (dto + "." + pdf + "es", "viejo.pdf"), (dto + "." + pdf + "en", "viejo.pdf"))["success"]);
                // The uploads are named a.pdf and b.pdf, but they are stored as
                // {tab}_1_{lang}.pdf, for example DoingBusiness_1_es.pdf, with the id 1 in the
                // name.
                Assert.Equal(true, c.Json("/Varios/GuardarTab" + tab, (dto + ".id", 1), (dto + "." + txt, tab + t),
                    (dto + "." + up + "es", ("a.pdf", Encoding.ASCII.GetBytes("%PDF es " + t))),
                    (dto + "." + up + "en", ("b.pdf", Encoding.ASCII.GetBytes("%PDF en " + t))))["success"]);
                string html = c.Html("/Varios/" + tab);
                Assert.Contains(tab + t, html);
                Assert.Contains("value=\"" + tab + "_1_es.pdf\"", html);
                Assert.Contains("value=\"" + tab + "_1_en.pdf\"", html);
                // The file on disk holds exactly the uploaded bytes.
                Assert.Equal("%PDF en " + t, File.ReadAllText(Repositorio + "Varios/" + tab + "_1_en.pdf"));

                // Sin archivo, los nombres vuelven en los campos ocultos y se conservan.
                Assert.Equal(true, c.Json("/Varios/GuardarTab" + tab, (dto + ".id", 1), (dto + "." + txt, "otro" + t),
                    (dto + "." + pdf + "es", tab + "_1_es.pdf"), (dto + "." + pdf + "en", tab + "_1_en.pdf"))["success"]);
                html = c.Html("/Varios/" + tab);
                Assert.Contains("otro" + t, html);
                Assert.Contains("value=\"" + tab + "_1_es.pdf\"", html);
            }
        }

        [Fact]
        public void Varios_AltaEdicionYBaja_ConSusErrores()
        {
            var c = new Cliente();
            Assert.Contains("value=\"ALTA\"", c.Html("/Varios/ModalVarios"));
            // Saving with id 0 creates a row. Its id is then found as the highest one whose
            // UsuarioAlta is admin, and it must be above 1.
            Assert.Equal(true, c.Json("/Varios/Guardar", ("modo", "ALTA"), ("varios.id", 0))["success"]);
            int id = Escalar("SELECT MAX(id) FROM website_sitemisc WHERE UsuarioAlta = 'admin'");
            Assert.True(id > 1);
            Assert.Contains(c.Filas("/Varios/LlenarJSONGrillaVarios"), f => (int)f["id"] == id);
            Assert.Contains("value=\"" + id + "\"", c.Html("/Varios/ModalVarios", ("idVarios", id)));
            Assert.Equal(true, c.Json("/Varios/Guardar", ("modo", "EDICION"), ("varios.id", id))["success"]);
            // The edit stamps UsuarioEdicion with admin.
            Assert.Equal(1, Escalar("SELECT COUNT(*) FROM website_sitemisc WHERE id = " + id + " AND UsuarioEdicion = 'admin'"));

            Assert.Equal(true, c.Json("/Varios/EliminarVarios", ("id", id))["success"]);
            Assert.DoesNotContain(c.Filas("/Varios/LlenarJSONGrillaVarios"), f => (int)f["id"] == id);
            // Once the row is deleted, a second delete fails, and so does an edit, each with its
            // own alert.
            Assert.Equal(false, c.Json("/Varios/EliminarVarios", ("id", id))["success"]);
            Assert.Contains("Error al eliminar el Usuario", c.Alertas("Varios"));
            Assert.Equal(false, c.Json("/Varios/Guardar", ("modo", "EDICION"), ("varios.id", id))["success"]);
            Assert.Contains("Error al actualizar el Usuario.", c.Alertas("Modal"));
            // A non-numeric id is reported as a form-data error, not an update error.
            Assert.Equal(false, c.Json("/Varios/Guardar", ("modo", "EDICION"), ("varios.id", "abc"))["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));
        }

        [Fact]
        public void Vinculos_AltaEdicionConImagenYBaja()
        {
            var c = new Cliente();
            string a = Cliente.Unico("A"), b = Cliente.Unico("B");
            // The identif value becomes the combo's name attribute, and the labels include "Red de
            // firmas".
            string combo = c.Html("/VinculosInternacionales/GetComboVinculos", ("identif", "vinculosInternacionales.TipoVinculo"));
            Assert.Contains("name=\"vinculosInternacionales.TipoVinculo\"", combo);
            Assert.Contains("Red de firmas", combo);
            Assert.Contains("value=\"ALTA\"", c.Html("/VinculosInternacionales/Alta"));

            byte[] png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAADwyuo0AAAAD0lEQVR42mNgaPiPQMgcAJO6C/morQRvAAAAAElFTkSuQmCC");
            // A is created with an image and type 1. B is created with no image or view_order, and
            // type 2.
            Assert.Equal(true, c.Json("/VinculosInternacionales/Guardar", ("modo", "ALTA"), ("vinculosInternacionales.title_es", a),
                ("vinculosInternacionales.TipoVinculo", 1), ("vinculosInternacionales.view_order", 1), ("vinculosInternacionales.ImagenUpload", png))["success"]);
            Assert.Equal(true, c.Json("/VinculosInternacionales/Guardar", ("modo", "ALTA"), ("vinculosInternacionales.title_es", b),
                ("vinculosInternacionales.TipoVinculo", 2))["success"]);
            var filas = c.Filas("/VinculosInternacionales/LlenarJSONGrillaVinculosInternacionales");
            var fa = filas.Single(f => (string)f["title_es"] == a);
            var fb = filas.Single(f => (string)f["title_es"] == b);
            int idA = (int)fa["id"], idB = (int)fb["id"];
            // Type 1 is shown as Alianza internacional and type 2 as Red de firmas.
            Assert.Equal("Alianza internacional", fa["Tipo"]);
            // The image is stored as VinculosInternacionales{id}.png, and a _150 rendition is
            // written next to it.
            Assert.Equal("VinculosInternacionales" + idA + ".png", fa["image"]);
            Assert.True(File.Exists(Repositorio + "VinculosInternacionales/VinculosInternacionales" + idA + "_150.png"));
            Assert.Equal("Red de firmas", fb["Tipo"]);

            string modal = c.Html("/VinculosInternacionales/Editar", ("id", idB));
            Assert.Contains("value=\"EDICION\"", modal);
            // The edit modal marks B's current type through data-valor.
            Assert.Contains("data-valor=\"2\"", modal);
            // B gets its first image on edit and moves to type 1.
            Assert.Equal(true, c.Json("/VinculosInternacionales/Guardar", ("modo", "EDICION"), ("vinculosInternacionales.id", idB),
                ("vinculosInternacionales.title_es", b + "x"), ("vinculosInternacionales.TipoVinculo", 1), ("vinculosInternacionales.ImagenUpload", png))["success"]);
            // A sends back its current image name with no upload, and must keep that name.
            Assert.Equal(true, c.Json("/VinculosInternacionales/Guardar", ("modo", "EDICION"), ("vinculosInternacionales.id", idA),
                ("vinculosInternacionales.title_es", a + "x"), ("vinculosInternacionales.TipoVinculo", 2), ("vinculosInternacionales.image", fa["image"]))["success"]);
            filas = c.Filas("/VinculosInternacionales/LlenarJSONGrillaVinculosInternacionales");
            Assert.Equal("VinculosInternacionales" + idB + ".png", filas.Single(f => (int)f["id"] == idB)["image"]);
            Assert.Equal("Alianza internacional", filas.Single(f => (int)f["id"] == idB)["Tipo"]);
            Assert.Equal("VinculosInternacionales" + idA + ".png", filas.Single(f => (string)f["title_es"] == a + "x")["image"]);

            // An ALTA without TipoVinculo is rejected.
            Assert.Equal(false, c.Json("/VinculosInternacionales/Guardar", ("modo", "ALTA"), ("vinculosInternacionales.title_es", a))["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));

            Assert.Equal(true, c.Json("/VinculosInternacionales/EliminarVinculoInternacional", ("id", idA))["success"]);
            Assert.DoesNotContain(c.Filas("/VinculosInternacionales/LlenarJSONGrillaVinculosInternacionales"), f => (int)f["id"] == idA);
            // A second delete of the same id returns false and raises an alert on the links page.
            Assert.Equal(false, c.Json("/VinculosInternacionales/EliminarVinculoInternacional", ("id", idA))["success"]);
            Assert.Contains("Error al eliminar el V", c.Alertas("VinculosInternacionales"));
        }
    }
}
