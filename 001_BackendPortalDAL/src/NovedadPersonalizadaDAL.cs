/*
 * Handles custom news items (novedades personalizadas) through stored procedures, with one static
 * method per operation and a new ConnectionFunctions per call that holds only that call's
 * parameters. The search and the DataTable export share five filters from QBusqueda: area, author,
 * a date range and text. The insert and the update send the same seventeen content fields from
 * NovedadPersonalizadaDTO. The insert adds the creating user and a RetParam output and returns
 * ReturnValue as an int, while the update adds the editing user and the id and returns Update's
 * int.
 */
using System.Collections.Generic;
using System.Linq;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System.Data;
using System.Xml.Serialization;

namespace BackendPortal.DAL
{
    public class NovedadPersonalizadaDAL
    {
        public static NovedadPersonalizadaDTO GetNovedadPersonalizadaByID(int idNovedadPersonalizada)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadPersonalizadaID", idNovedadPersonalizada, ParameterDirection.Input);
            // Returns the first row for the id, or the default value when there is none.
            return cf.Select<NovedadPersonalizadaDTO>("SP_Backend_NovedadPersonalizada_GetByID").FirstOrDefault();
        }

        public static IList<NovedadPersonalizadaDTO> GetNovedadPersonalizadas(QBusqueda busqueda)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            // The search filters on a single AreaPractica and Autor, unlike the plural
            // AreasPracticas and Autores sent when saving; Texto is sent as the fifth filter.
            cf.AddParam("AreaPractica", busqueda.AreaPractica, ParameterDirection.Input);
            cf.AddParam("Autor", busqueda.Autor, ParameterDirection.Input);
            cf.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            cf.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);
            cf.AddParam("Texto", busqueda.Texto, ParameterDirection.Input);
            return cf.Select<NovedadPersonalizadaDTO>("SP_Backend_NovedadPersonalizadas_Get");
        }

        public static int EliminarNovedadPersonalizada(NovedadPersonalizadaDTO novedadPersonalizada)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadPersonalizadaID", novedadPersonalizada.id, ParameterDirection.Input);
            // Besides the id, only UsuarioEdicion is read, so the procedure receives who made the
            // deletion.
            cf.AddParam("UsuarioEdicion", novedadPersonalizada.UsuarioEdicion, ParameterDirection.Input);
            return cf.Update("SP_Backend_NovedadPersonalizada_DeleteByID");
        }

        public static int HabilitarNovedadPersonalizada(int idNovedadPersonalizada, int habilitado)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadPersonalizadaID", idNovedadPersonalizada, ParameterDirection.Input);
            // habilitado is an int passed through unchanged, so the caller chooses the values that
            // enable or disable the item.
            cf.AddParam("Habilitado", habilitado, ParameterDirection.Input);
            return cf.Update("SP_Backend_NovedadPersonalizada_Habilitar");

        }

        public static int InsertNovedadPersonalizada(NovedadPersonalizadaDTO novedadPersonalizada)
        {
            ConnectionFunctions cf = new ConnectionFunctions();            
            // No checks happen here; each DTO value is handed to AddParam exactly as it is on the
            // object.
            cf.AddParam("AreasPracticas", novedadPersonalizada.AreasPracticas, ParameterDirection.Input);
            cf.AddParam("Autores", novedadPersonalizada.Autores, ParameterDirection.Input);
            cf.AddParam("Header_en", novedadPersonalizada.header_en, ParameterDirection.Input);
            cf.AddParam("Header_es", novedadPersonalizada.header_es, ParameterDirection.Input);
            cf.AddParam("Meta_Description_en", novedadPersonalizada.meta_description_en, ParameterDirection.Input);
            cf.AddParam("Meta_Description_es", novedadPersonalizada.meta_description_es, ParameterDirection.Input);
            cf.AddParam("Meta_Title_en", novedadPersonalizada.meta_title_en, ParameterDirection.Input);
            cf.AddParam("Meta_Title_es", novedadPersonalizada.meta_title_es, ParameterDirection.Input);
            cf.AddParam("Link_en", novedadPersonalizada.link_en, ParameterDirection.Input);
            cf.AddParam("Link_es", novedadPersonalizada.link_es, ParameterDirection.Input);
            cf.AddParam("Picture", novedadPersonalizada.picture, ParameterDirection.Input);
            cf.AddParam("Picture_Description", novedadPersonalizada.picture_description, ParameterDirection.Input);
            // The DTO's date field is bound under the Pub_Date name, and the update repeats the
            // same mapping, so renaming either side needs both methods changed.
            cf.AddParam("Pub_Date", novedadPersonalizada.date, ParameterDirection.Input);
            cf.AddParam("Slug", novedadPersonalizada.slug, ParameterDirection.Input);
            cf.AddParam("ColorFuente", novedadPersonalizada.colorFuente, ParameterDirection.Input);
            cf.AddParam("Title_en", novedadPersonalizada.title_en, ParameterDirection.Input);
            cf.AddParam("Title_es", novedadPersonalizada.title_es, ParameterDirection.Input);
            cf.AddParam("UsuarioAlta", novedadPersonalizada.UsuarioAlta, ParameterDirection.Input);            
            // RetParam is registered as an output with a placeholder 0; after Insert runs,
            // ReturnValue is read and cast to int as this method's result.
            cf.AddParam("RetParam", 0, ParameterDirection.Output);
            cf.Insert("SP_Backend_NovedadPersonalizada_Insert");
            return (int)cf.ReturnValue;            
        }    

        public static int UpdateNovedadPersonalizada(NovedadPersonalizadaDTO novedadPersonalizada)
        {
            ConnectionFunctions cf = new ConnectionFunctions();            
            cf.AddParam("AreasPracticas", novedadPersonalizada.AreasPracticas, ParameterDirection.Input);
            cf.AddParam("Autores", novedadPersonalizada.Autores, ParameterDirection.Input);
            cf.AddParam("Header_en", novedadPersonalizada.header_en, ParameterDirection.Input);
            cf.AddParam("Header_es", novedadPersonalizada.header_es, ParameterDirection.Input);
            cf.AddParam("Meta_Description_en", novedadPersonalizada.meta_description_en, ParameterDirection.Input);
            cf.AddParam("Meta_Description_es", novedadPersonalizada.meta_description_es, ParameterDirection.Input);
            cf.AddParam("Meta_Title_en", novedadPersonalizada.meta_title_en, ParameterDirection.Input);
            cf.AddParam("Meta_Title_es", novedadPersonalizada.meta_title_es, ParameterDirection.Input);
            cf.AddParam("Link_en", novedadPersonalizada.link_en, ParameterDirection.Input);
            cf.AddParam("Link_es", novedadPersonalizada.link_es, ParameterDirection.Input);
            cf.AddParam("Picture", novedadPersonalizada.picture, ParameterDirection.Input);
            cf.AddParam("Picture_Description", novedadPersonalizada.picture_description, ParameterDirection.Input);
            cf.AddParam("Pub_Date", novedadPersonalizada.date, ParameterDirection.Input);
            cf.AddParam("Slug", novedadPersonalizada.slug, ParameterDirection.Input);
            cf.AddParam("Title_en", novedadPersonalizada.title_en, ParameterDirection.Input);
            cf.AddParam("Title_es", novedadPersonalizada.title_es, ParameterDirection.Input);
            cf.AddParam("ColorFuente", novedadPersonalizada.colorFuente, ParameterDirection.Input);          
            cf.AddParam("UsuarioEdicion", novedadPersonalizada.UsuarioEdicion, ParameterDirection.Input);
            // The id is added last, after the content fields; unlike the insert there is no output
            // parameter, and the int from Update is returned directly.
            cf.AddParam("NovedadPersonalizadaID", novedadPersonalizada.id, ParameterDirection.Input);            
            return cf.Update("SP_Backend_NovedadPersonalizada_Update");
            
        }

        public static int NormalizarPicture(int idNovedadPersonalizada, string nuevoNombre)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("NovedadPersonalizadaID", idNovedadPersonalizada, ParameterDirection.Input);
            // Sends only the id and the new picture name, bound to the same Picture parameter name
            // that the insert and update use.
            cf.AddParam("Picture", nuevoNombre, ParameterDirection.Input);
            return cf.Update("SP_Backend_NovedadPersonalizada_Picture_Normalizar");
        }


        public static DataTable GetDataTableCompletoByNovedadPersonalizadas(QBusqueda busqueda)
        {
            ConnectionFunctions cf = new ConnectionFunctions();
            cf.AddParam("AreaPractica", busqueda.AreaPractica, ParameterDirection.Input);
            cf.AddParam("Autor", busqueda.Autor, ParameterDirection.Input);
            cf.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            cf.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);
            cf.AddParam("Texto", busqueda.Texto, ParameterDirection.Input);
            // Sends the same five filters as GetNovedadPersonalizadas but returns the raw
            // DataTable from SelectQuery instead of mapped DTOs, so the two parameter lists must
            // stay in step.
            return cf.SelectQuery("SP_Backend_NovedadPersonalizada_ExportacionCompleta_Get");
        }


    }
}
