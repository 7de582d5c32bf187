/*
 * Stores and queries news items (novedades) through stored procedures, each wrapped by one static
 * method that fills a new ConnectionFunctions with input parameters and makes one call. The search
 * and the DataTable export take the same four filters from QBusquedaNovedad, while the single
 * insert, the update and the bulk import map a NovedadDTO field by field. The bulk import is the
 * exception to the one-call pattern: it reuses one connection inside a transaction, clears
 * parameters between rows, parses each date and writes each new id back onto its DTO. Both insert
 * paths register an output named RetParam and then read cf.ReturnValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BackendPortal.Models;
using SQLDBConnection;
using System.Data.Common;
using System.Xml.Serialization;
using System.Collections;
using BackendPortal.Models.DTO;

namespace BackendPortal.DAL
{
    public class NovedadDAL
    {
        /// <summary>
        /// Returns every row the procedure yields for the practice-area, professional and
        /// date-range filters; GetDataTableCompletoByNovedades sends the same four parameters, so a
        /// change to the filters belongs in both methods.
        /// </summary>
        public static IList<NovedadDTO> GetNovedades(QBusquedaNovedad busqueda)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("AreasPracticas", busqueda.AreasPracticas, ParameterDirection.Input);
            cf.AddParam("Profesionales", busqueda.Profesionales, ParameterDirection.Input);            
            cf.AddParam("FechaDesde", busqueda.Desde, ParameterDirection.Input);
            cf.AddParam("FechaHasta", busqueda.Hasta, ParameterDirection.Input);
            return cf.Select<NovedadDTO>("SP_Backend_Novedad_Get");
        }

        public static int EliminarNovedad(NovedadDTO novedad)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            // Only id and UsuarioEdicion are read from the DTO, so the editing user travels with
            // the delete request.
            cf.AddParam("NovedadID", novedad.id, ParameterDirection.Input);
            cf.AddParam("UsuarioEdicion", novedad.UsuarioEdicion, ParameterDirection.Input);
            return cf.Update("SP_Backend_Novedad_DeleteByID");
        }

        public static NovedadDTO GetNovedadByID(int idNovedad)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadID", idNovedad, ParameterDirection.Input);
            // Keeps the first row only, or the default value when no row matches the id.
            return cf.Select<NovedadDTO>("SP_Backend_Novedad_GetByID").FirstOrDefault();
        }

        public static int InsertNovedad(NovedadDTO novedad)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("AreasPracticas", novedad.AreasPracticas, ParameterDirection.Input);
            cf.AddParam("Profesionales", novedad.Profesionales, ParameterDirection.Input);
            // date is passed as the string held on the DTO; only the bulk import parses it into a
            // DateTime.
            cf.AddParam("Date", novedad.date, ParameterDirection.Input);
            cf.AddParam("Detail_en", novedad.detail_en, ParameterDirection.Input);
            cf.AddParam("Detail_es", novedad.detail_es, ParameterDirection.Input);
            cf.AddParam("Featured", novedad.featured, ParameterDirection.Input);
            cf.AddParam("Header_en", novedad.header_en, ParameterDirection.Input);
            cf.AddParam("Header_es", novedad.header_es, ParameterDirection.Input);
            cf.AddParam("Imagen", novedad.imagen, ParameterDirection.Input);
            cf.AddParam("KindID", novedad.kind_id, ParameterDirection.Input);
            cf.AddParam("Title_en", novedad.title_en, ParameterDirection.Input);
            cf.AddParam("Title_es", novedad.title_es, ParameterDirection.Input);
            cf.AddParam("Tordevik_news", novedad.tordevik_news, ParameterDirection.Input);
            cf.AddParam("News_section", novedad.news_section, ParameterDirection.Input);
            cf.AddParam("UsuarioAlta", novedad.UsuarioAlta, ParameterDirection.Input);
            cf.AddParam("Slug", novedad.slug, ParameterDirection.Input);
            cf.AddParam("ImagenEsVertical", novedad.ImagenEsVertical, ParameterDirection.Input);
            cf.AddParam("ImagenPosY", novedad.ImagenPosY, ParameterDirection.Input);
            // RetParam is registered as an output with a placeholder of 0 before the insert runs;
            // afterwards ReturnValue is cast to int and returned, the same kind of value
            // InsertNovedades stores as each item's id.
            cf.AddParam("RetParam", 0, ParameterDirection.Output);
            cf.Insert("SP_Backend_Novedad_Insert");
            return (int)cf.ReturnValue;
        }

        /// <summary>
        /// Imports a list of news items as one unit: every row goes through the same
        /// ConnectionFunctions and transaction, and an exception on any row rolls all of them back
        /// before it is rethrown. On success it commits and returns true; an empty list commits
        /// with no inserts and also returns true.
        /// </summary>
        public static bool InsertNovedades(IList<NovedadDTO> List)
        {


            ConnectionFunctions cf = new ConnectionFunctions();
            // The transaction is opened once here and finished once, by commit or rollback, after
            // the loop.
            cf.OpenConnectionTransaction();

            try
            {
                foreach (NovedadDTO item in List)
                {
                    // A null date stays null; any other string goes through DateTime.Parse, which
                    // follows the current culture, so text such as 03/04/2020 may read as March or
                    // April, and text it cannot parse throws and rolls back the whole import.
                    DateTime? fecha = null;
                    if (item.date != null)
                    {
                        fecha = DateTime.Parse(item.date);
                    }

                    cf.AddParam("AreasPracticas", item.AreasPracticas, ParameterDirection.Input);
                    cf.AddParam("Profesionales", item.Profesionales, ParameterDirection.Input);
                    cf.AddParam("Date", fecha, ParameterDirection.Input);
                    cf.AddParam("Detail_en", item.detail_en, ParameterDirection.Input);
                    cf.AddParam("Detail_es", item.detail_es, ParameterDirection.Input);
                    cf.AddParam("Featured", item.featured, ParameterDirection.Input);
                    cf.AddParam("Header_en", item.header_en, ParameterDirection.Input);
                    cf.AddParam("Header_es", item.header_es, ParameterDirection.Input);
                    cf.AddParam("Imagen", item.imagen, ParameterDirection.Input);
                    cf.AddParam("KindID", item.kind_id, ParameterDirection.Input);
                    cf.AddParam("Title_en", item.title_en, ParameterDirection.Input);
                    cf.AddParam("Title_es", item.title_es, ParameterDirection.Input);
                    cf.AddParam("Tordevik_news", item.tordevik_news, ParameterDirection.Input);
                    cf.AddParam("News_section", item.news_section, ParameterDirection.Input);
                    // Imported rows always record IMPORT as the creating user, whatever
                    // UsuarioAlta holds on the DTO.
                    cf.AddParam("UsuarioAlta", "IMPORT", ParameterDirection.Input);        
                    cf.AddParam("Slug", item.slug, ParameterDirection.Input);
                    cf.AddParam("ImagenPosY", item.ImagenPosY, ParameterDirection.Input);
                    cf.AddParam("EsVertical", item.EsVertical, ParameterDirection.Input);
                    
                    cf.AddParam("RetParam", 0, ParameterDirection.Output);           
                    cf.InsertConTransaccion("SP_Backend_Novedades_Import_Insert");
                    // The id is written back onto the caller's DTO; if a later row fails, items
                    // handled earlier keep ids for rows that the rollback removed.
                    item.id = (int)cf.ReturnValue;
                    // Clearing is needed because cf is shared by all rows; without it the next row
                    // would add a second set of the same parameter names.
                    cf.ClearParamList();
                }
            }
            catch (Exception ex)
            {
                // Rollback runs before the rethrow, so a failure on any row leaves none of the
                // import's rows committed.
                cf.CloseConnectionRollbackTransaction();
                throw ex;
            }
            cf.CloseConnectionCommitTransaction();

            return true;
        }

        /// <summary>
        /// Unlike the import in InsertNovedades, the date is sent as it is on the DTO without
        /// parsing.
        /// </summary>
        public static int UpdateNovedad(NovedadDTO novedad)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            // The parameters match InsertNovedad's fields plus NovedadID, with UsuarioEdicion
            // instead of UsuarioAlta and no RetParam, so a change to the DTO mapping needs both
            // methods.
            cf.AddParam("NovedadID", novedad.id, ParameterDirection.Input);
            cf.AddParam("AreasPracticas", novedad.AreasPracticas, ParameterDirection.Input);
            cf.AddParam("Profesionales", novedad.Profesionales, ParameterDirection.Input);
            cf.AddParam("Date", novedad.date, ParameterDirection.Input);
            cf.AddParam("Detail_en", novedad.detail_en, ParameterDirection.Input);
            cf.AddParam("Detail_es", novedad.detail_es, ParameterDirection.Input);
            cf.AddParam("Featured", novedad.featured, ParameterDirection.Input);
            cf.AddParam("Header_en", novedad.header_en, ParameterDirection.Input);
            cf.AddParam("Header_es", novedad.header_es, ParameterDirection.Input);
            cf.AddParam("Imagen", novedad.imagen, ParameterDirection.Input);
            cf.AddParam("KindID", novedad.kind_id, ParameterDirection.Input);
            cf.AddParam("Title_en", novedad.title_en, ParameterDirection.Input);
            cf.AddParam("Title_es", novedad.title_es, ParameterDirection.Input);
            cf.AddParam("Tordevik_news", novedad.tordevik_news, ParameterDirection.Input);            
            cf.AddParam("News_section", novedad.news_section, ParameterDirection.Input);
            cf.AddParam("UsuarioEdicion", novedad.UsuarioEdicion, ParameterDirection.Input);
            cf.AddParam("ImagenPosY", novedad.ImagenPosY, ParameterDirection.Input);
            cf.AddParam("Slug", novedad.slug, ParameterDirection.Input);
            cf.AddParam("ImagenEsVertical", novedad.ImagenEsVertical, ParameterDirection.Input);
            return cf.Update("SP_Backend_Novedad_Update");
        }

        public static int NormalizarImagen(int idNovedad, string nuevoNombre)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadID", idNovedad, ParameterDirection.Input);
            // Only the id and the new image name are sent, bound to the same Imagen parameter name
            // that the insert and update use.
            cf.AddParam("Imagen", nuevoNombre, ParameterDirection.Input);            
            return cf.Update("SP_Backend_Novedad_Imagen_Normalizar");
        }

        public static DataTable GetDataTableCompletoByNovedades(QBusquedaNovedad busqueda)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("AreasPracticas", busqueda.AreasPracticas, ParameterDirection.Input);
            cf.AddParam("Profesionales", busqueda.Profesionales, ParameterDirection.Input);
            cf.AddParam("FechaDesde", busqueda.Desde, ParameterDirection.Input);
            cf.AddParam("FechaHasta", busqueda.Hasta, ParameterDirection.Input);
            // Uses the same filters as GetNovedades, but the rows come back as an untyped
            // DataTable from SelectQuery rather than as mapped NovedadDTO objects.
            return cf.SelectQuery("SP_Backend_Novedad_ExportacionCompleta_Get");
        }

        public static IList<Basic> ObtenerTipos()
        {
            ConnectionFunctions cf = new ConnectionFunctions();            
            // Takes no parameters and maps each row of the kinds procedure into a Basic item.
            return cf.Select<Basic>("SP_Backend_Novedad_ComboTipos_Get");
        }

        public static int HabilitarNovedad(NovedadDTO novedad)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadID", novedad.id, ParameterDirection.Input);
            // Only id and Visible are read from the DTO; the rest of the object is ignored.
            cf.AddParam("Visible", novedad.Visible, ParameterDirection.Input);
            return cf.Update("SP_Backend_Novedad_Visible_Update");

        }

    }
}
