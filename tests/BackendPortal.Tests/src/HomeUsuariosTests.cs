/*
 * Covers login and session gating, the users CRUD screen, and direct calls into the data and
 * business layers that the controllers use. new Cliente(false) plays an anonymous client whose
 * POSTs end on the login page, while new Cliente() is used as a logged-in one. The last three
 * facts skip HTTP and call UsuariosDAL, UsuariosBLL, BaseBLL.GetEntity and MemoryPostedFile
 * directly. VinculoSinNombres maps the same table as VinculosInternacionales with bare [Column]
 * attributes, so the query must resolve column names from property names.
 */
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using BackendPortal.BLL;
using BackendPortal.DAL;
using BackendPortal.Models;
using Xunit;

namespace BackendPortal.Tests
{
    public class HomeUsuariosTests
    {
        [Fact]
        public void Ingreso_ConClaveCorrecta_AbreSesion_YConIncorrecta_No()
        {
            var anonimo = new Cliente(false);
            // A wrong password gives resultado false and opens no session; the next POST is
            // redirected to Login with an expired-session alert.
            Assert.Equal(false, anonimo.Json("/Home/Ingresar", ("Usuario", "admin"), ("Contrasena", "mala"))["resultado"]);
            Assert.EndsWith("/Home/Login", anonimo.Post("/Usuarios/EliminarUsuarios", ("id", 1)).RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("Su sesión expiró. Ingrese nuevamente.", anonimo.Alertas("Login"));

            var c = new Cliente();
            Assert.Contains("/Usuarios/Usuarios", c.Get("/Home/Index").Content.ReadAsStringAsync().Result);
            // With conOrigen set to false, the same logged-in client is sent to Login, so the home
            // check above depends on that option.
            Assert.EndsWith("/Home/Login", c.Get("/Home/Index", conOrigen: false).RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void SinSesion_HabilitarYLasDemasAccionesQueCambianDatos_VanAlLogin()
        {
            var anonimo = new Cliente(false);
            // Each of these state-changing actions must redirect an anonymous POST to Login; the
            // same id field is posted to all of them and only the final path is checked.
            foreach (string url in new[] { "/Articulo/HabilitarArticulo", "/Articulo/CrearTag", "/Novedad/HabilitarNovedad",
                "/NovedadPersonalizada/HabilitarNovedadPersonalizada", "/Profesional/HabilitarProfesional", "/PublicacionExterna/HabilitarPublicacionExterna",
                "/TordevikNews/HabilitarTordevikNews", "/CasosDeEstudio/Habilitar", "/LandingPage/Habilitar", "/Evento/HabilitarEdicionEvento",
                "/Evento/EliminarEdicionEvento", "/Evento/UploadVideoEvento", "/Evento/EliminarVideoEvento", "/OfertaLaboral/HabilitarOferta",
                "/OfertaLaboral/EliminarOferta", "/OfertaLaboral/GuardarOferta", "/Podcast/Habilitar", "/Podcast/Eliminar", "/Podcast/EliminarEpisodio",
                "/Importar/ImportarExcelMasivo" })
                Assert.EndsWith("/Home/Login", anonimo.Post(url, ("id", 1)).RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void Usuarios_AltaEdicionYBaja_ElNuevoUsuarioPuedeIngresar()
        {
            var c = new Cliente();
            string login = Cliente.Unico("u");
            // campos is edited in place below: index 0 is the mode and index 1 the first name.
            var campos = new[] { ("modo", (object)"ALTA"), ("usuarios.Nombre", "Ana"), ("usuarios.Apellido", "Gomez"),
                ("usuarios.Usuario", login), ("usuarios.Clave", "clave1"), ("usuarios.Email", "ana@test.com") };
            Assert.Equal(true, c.Json("/Usuarios/Guardar", campos)["success"]);
            var fila = c.Filas("/Usuarios/LlenarJSONGrillaUsuarios").Single(f => (string)f["Usuario"] == login);
            int id = (int)fila["idUsuario"];
            Assert.Contains("Ana", c.Html("/Usuarios/ModalUsuarios", ("idUsuarios", id)));
            // A separate anonymous client can log in with the new credentials.
            Assert.Equal(true, new Cliente(false).Json("/Home/Ingresar", ("Usuario", login), ("Contrasena", "clave1"))["resultado"]);

            campos[0] = ("modo", "EDICION");
            campos[1] = ("usuarios.Nombre", "Anabel");
            // EDICION needs the id, appended as an extra field because the ALTA array carries
            // none.
            Assert.Equal(true, c.Json("/Usuarios/Guardar", campos.Concat(new[] { ("usuarios.idUsuario", (object)id) }).ToArray())["success"]);
            Assert.Equal("Anabel", c.Filas("/Usuarios/LlenarJSONGrillaUsuarios").Single(f => (int)f["idUsuario"] == id)["Nombre"]);

            // The mode is still EDICION; the blank name alone makes Guardar return false.
            campos[1] = ("usuarios.Nombre", "");
            Assert.Equal(false, c.Json("/Usuarios/Guardar", campos)["success"]);
            Assert.Contains("Error en los datos del formulario.", c.Alertas("Modal"));

            Assert.Equal(true, c.Json("/Usuarios/EliminarUsuarios", ("id", id))["success"]);
            Assert.DoesNotContain(c.Filas("/Usuarios/LlenarJSONGrillaUsuarios"), f => (int)f["idUsuario"] == id);
            // Once deleted, the same credentials are refused.
            Assert.Equal(false, new Cliente(false).Json("/Home/Ingresar", ("Usuario", login), ("Contrasena", "clave1"))["resultado"]);
        }

        [Fact]
        public void ConnectionFunctions_DevuelveLaIdentidad_YBaseBLL_FiltraPorElCampo()
        {
            var u = new Usuarios { Nombre = "Luis", Apellido = "Paz", Usuario = Cliente.Unico("l"), Clave = "x1", Email = "l@test.com", UsuarioAlta = "test" };
            // Insertar returns the new identity, which must be positive.
            int id = UsuariosDAL.Insertar(u);
            Assert.True(id > 0);
            var leido = UsuariosBLL.ObtenerUsuariosById(id);
            Assert.Equal(u.Usuario, leido.Usuario);
            // A newly inserted user reads back as active.
            Assert.True(leido.Activo);
            // Eliminar returns the affected row count, 1 here.
            Assert.Equal(1, UsuariosBLL.Eliminar(id, "test"));
            Assert.DoesNotContain(UsuariosBLL.ObtenerUsuarios(), x => x.idUsuario == id);
            // A negative id yields null rather than throwing.
            Assert.Null(UsuariosBLL.ObtenerUsuariosById(-5));
        }

        [Table(Name = "website_vinculo")]
        public class VinculoSinNombres
        {
            [Column] public int id { get; set; }
            [Column] public string title_es { get; set; }
        }

        [Fact]
        public void BaseBLL_ColumnaSinNombre_ColumnaNullable_Null_YComparacionNoSoportada()
        {
            string t = Cliente.Unico("v");
            int con = VinculosInternacionalesBLL.Insertar(new VinculosInternacionales { title_es = t, TipoVinculo = 1, view_order = 7 }, "test");
            // Two rows share a title: one with view_order 7 and one with view_order left null.
            int sin = VinculosInternacionalesBLL.Insertar(new VinculosInternacionales { title_es = t, TipoVinculo = 1 }, "test");
            // Equality to 7 picks only the first row and equality to null only the second; != is
            // not supported and throws System.Exception.
            Assert.Equal(new[] { con }, BaseBLL.GetEntity<VinculosInternacionales, VinculosInternacionales>(x => x.title_es == t && x.view_order == 7).Select(x => x.id));
            Assert.Equal(new[] { sin }, BaseBLL.GetEntity<VinculosInternacionales, VinculosInternacionales>(x => x.title_es == t && x.view_order == null).Select(x => x.id));
            Assert.Equal(new[] { con, sin }, BaseBLL.GetEntity<VinculoSinNombres, VinculoSinNombres>(x => x.title_es == t).Select(x => x.id).OrderBy(i => i));
            Assert.Throws<System.Exception>(() => BaseBLL.GetEntity<VinculosInternacionales, VinculosInternacionales>(x => x.view_order != 7));
        }

        [Fact]
        public void MemoryPostedFile_GuardaElArchivoEntero_AunDespuesDeLeerlo()
        {
            // Reading one byte advances the stream, yet SaveAs must still write all three bytes.
            var archivo = new MemoryPostedFile(new byte[] { 1, 2, 3 }, "a.bin");
            archivo.InputStream.ReadByte();
            string ruta = Path.GetTempFileName();
            archivo.SaveAs(ruta);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(ruta));
        }
    }
}
