/*
 * Static data-access methods for articles and tags, following the same pattern: each method builds
 * its own ConnectionFunctions, adds named input parameters, and runs one stored procedure.
 * GetArticulos and GetDataTableCompletoByArticulos take the same QBusqueda filters. The first also
 * sends Limit and maps rows to ArticuloDTO; the export sends no Limit and returns an untyped
 * DataTable. InsertArticulo and UpdateArticulo send the same content fields, but they report their
 * results differently: Insert through conn.ReturnValue, Update through Update's int. The tag
 * methods are separate calls, and nothing here enforces running ValidarTag before InsertTag.
 */
using SQLDBConnection;
using BackendPortal.Models;
using System.Collections.Generic;
using System.Linq;
using BackendPortal.Models.DTO;
using System.Data;

namespace BackendPortal.DAL
{
    public class ArticuloDAL
    {
        public static ArticuloDTO GetArticuloByID(int idArticulo)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("ArticuloID", idArticulo
                                    , System.Data.ParameterDirection.Input);

            // Gives null when no article matches the id, because FirstOrDefault is used instead of
            // First.
            return conn.Select<ArticuloDTO>(@"SP_Backend_Articulo_GetByID").FirstOrDefault();
        }

        /// <summary>
        /// Filter values pass through exactly as they are in QBusqueda. No defaults or validation
        /// are applied in this method.
        /// </summary>
        public static IList<ArticuloDTO> GetArticulos(QBusqueda busqueda)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreaPractica", busqueda.AreaPractica
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Autor", busqueda.Autor
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("FechaDesde", busqueda.FechaDesde
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("FechaHasta", busqueda.FechaHasta
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Texto", busqueda.Texto
                                    , System.Data.ParameterDirection.Input);
            // Limit is sent only by this search; the export method below leaves it out, so the
            // export is not capped by it.
            conn.AddParam("Limit", busqueda.Limit
                                    , System.Data.ParameterDirection.Input);

            return conn.Select<ArticuloDTO>(@"SP_Backend_Articulos_Get");
        }

        /// <summary>
        /// Sends only the article id and the editing user; the other DTO fields are unused.
        /// </summary>
        public static int EliminarArticulo(ArticuloDTO articulo)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("ArticuloID", articulo.id
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("UsuarioEdicion", articulo.UsuarioEdicion
                                    , System.Data.ParameterDirection.Input);

            return conn.Update(@"SP_Backend_Articulo_DeleteByID");
        }

        /// <summary>
        /// habilitado is an int passed straight to the procedure, with no range check in this
        /// layer.
        /// </summary>
        public static int HabilitarArticulo(int idArticulo, int habilitado)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("ArticuloID", idArticulo
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Habilitado", habilitado
                                    , System.Data.ParameterDirection.Input);

            return conn.Update(@"SP_Backend_Articulo_Habilitar");
        }

        /// <summary>
        /// Takes all new tags as one string and returns the procedure's single scalar result as a
        /// string.
        /// </summary>
        public static string InsertTags(string tagsNuevos)
        {
            var conn = new ConnectionFunctions();
            conn.AddParam("tagsNuevos", tagsNuevos, System.Data.ParameterDirection.Input);
            return conn.SelectEscalar<string>(@"SP_Backend_Articulo_InsertTags");
        }

        /// <summary>
        /// The procedure's scalar result is read as a bool, so it must return a value that converts
        /// to bool.
        /// </summary>
        public static bool ValidarTag(string tag_es, string tag_en)
        {
            var conn = new ConnectionFunctions();
            conn.AddParam("tag_es", tag_es, System.Data.ParameterDirection.Input);
            conn.AddParam("tag_en", tag_en, System.Data.ParameterDirection.Input);
            return conn.SelectEscalar<bool>(@"SP_Backend_Tags_Validar");
        }

        /// <summary>
        /// Uses the same two parameter names as ValidarTag, so a caller can pass the same pair of
        /// values to both.
        /// </summary>
        public static bool InsertTag(string tag_es, string tag_en)
        {
            var conn = new ConnectionFunctions();
            conn.AddParam("tag_es", tag_es, System.Data.ParameterDirection.Input);
            conn.AddParam("tag_en", tag_en, System.Data.ParameterDirection.Input);
            return conn.Insert(@"SP_Backend_Articulo_InsertTag");
        }

        public static IList<Basic> ObtenerTags()
        {
            var conn = new ConnectionFunctions();

            return conn.Select<Basic>(@"SP_Backend_Tags_Get");
        }

        /// <summary>
        /// The article's own id is not sent. The result comes from ReturnValue after Insert, unlike
        /// AreaPracticaDAL.InsertAreaPractica, which reads an identity parameter.
        /// </summary>
        public static int InsertArticulo(ArticuloDTO articulo)
        { 
            var conn = new ConnectionFunctions();

            // AreasPracticas, Autores and Tags each go in as one parameter value. They are not
            // written one row at a time the way AreaPracticaDAL.InsertItems writes items.
            conn.AddParam("AreasPracticas", articulo.AreasPracticas
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Autores", articulo.Autores
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Tags", articulo.Tags
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Content_en", articulo.content_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Content_es", articulo.content_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Featured", articulo.featured
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Priorizar", articulo.priorizar
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Header_en", articulo.header_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Header_es", articulo.header_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Meta_Description_en", articulo.meta_description_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Meta_Description_es", articulo.meta_description_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Meta_Title_en", articulo.meta_title_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Meta_Title_es", articulo.meta_title_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Picture", articulo.picture
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Picture_Description", articulo.picture_description
                                    , System.Data.ParameterDirection.Input);

            // pub_date is passed as held in the DTO; no date conversion happens here.
            conn.AddParam("Pub_Date", articulo.pub_date
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Slug", articulo.slug
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Title_en", articulo.title_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Title_es", articulo.title_es
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("ImagenPosY", articulo.ImagenPosY
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("UsuarioAlta", articulo.UsuarioAlta
                                    , System.Data.ParameterDirection.Input);

            // RetParam is registered as an output parameter starting at 0, after all the input
            // parameters.
            conn.AddParam("RetParam", 0, ParameterDirection.Output);

            // Insert's own return value is discarded; only ReturnValue is used as the result.
            conn.Insert("SP_Backend_Articulo_Insert");

            // The unboxing cast requires ReturnValue to hold a boxed int; a null or another type
            // throws InvalidCastException or NullReferenceException.
            return (int)conn.ReturnValue;
        }

        /// <summary>
        /// Sends the same content set as InsertArticulo plus UsuarioEdicion and ArticuloID, in
        /// place of UsuarioAlta and RetParam. A field added to one method must be added to the
        /// other.
        /// </summary>
        public static int UpdateArticulo(ArticuloDTO articulo)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreasPracticas", articulo.AreasPracticas
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Autores", articulo.Autores
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Tags", articulo.Tags
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Content_en", articulo.content_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Content_es", articulo.content_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Featured", articulo.featured
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Priorizar", articulo.priorizar
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Header_en", articulo.header_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Header_es", articulo.header_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Meta_Description_en", articulo.meta_description_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Meta_Description_es", articulo.meta_description_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Meta_Title_en", articulo.meta_title_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Meta_Title_es", articulo.meta_title_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Picture", articulo.picture
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Picture_Description", articulo.picture_description
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Pub_Date", articulo.pub_date
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Slug", articulo.slug
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Title_en", articulo.title_en
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Title_es", articulo.title_es
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("UsuarioEdicion", articulo.UsuarioEdicion
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("ImagenPosY", articulo.ImagenPosY
                                    , System.Data.ParameterDirection.Input);

            // ArticuloID selects the row to change; the other parameters carry the new values.
            conn.AddParam("ArticuloID", articulo.id
                                    , System.Data.ParameterDirection.Input);

            return conn.Update(@"SP_Backend_Articulo_Update");
        }

        /// <summary>
        /// Changes only the stored picture name for one article, leaving every other field alone.
        /// Returns Update's int result.
        /// </summary>
        public static int NormalizarPicture(int idArticulo, string nuevoNombre)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("ArticuloID", idArticulo
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Picture", nuevoNombre
                                    , System.Data.ParameterDirection.Input);

            return conn.Update(@"SP_Backend_Articulo_Picture_Normalizar");
        }
        /// <summary>
        /// Takes the same five filters as GetArticulos but not Limit, and builds a DataTable whose
        /// columns are whatever the procedure returns.
        /// </summary>
        public static DataTable GetDataTableCompletoByArticulos(QBusqueda busqueda)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreaPractica", busqueda.AreaPractica
                                   , System.Data.ParameterDirection.Input);

            conn.AddParam("Autor", busqueda.Autor
                                   , System.Data.ParameterDirection.Input);

            conn.AddParam("FechaDesde", busqueda.FechaDesde
                                   , System.Data.ParameterDirection.Input);

            conn.AddParam("FechaHasta", busqueda.FechaHasta
                                   , System.Data.ParameterDirection.Input);

            conn.AddParam("Texto", busqueda.Texto
                                   , System.Data.ParameterDirection.Input);

            // SelectQuery returns the table as it is, without mapping rows to DTOs, so callers
            // read columns by name.
            return conn.SelectQuery(@"SP_Backend_Articulo_ExportacionCompleta_Get");

        }
    }
}
