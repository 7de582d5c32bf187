/*
 * Handles data access for external publications. Each static method builds a fresh
 * ConnectionFunctions, loads named input parameters from a DTO, an ID or a QBusqueda filter, and
 * runs one stored procedure. Reads return a typed DTO list, a single DTO or a DataTable for
 * export. The single insert returns the value read through ReturnValue, and the other writes
 * return Update's int result. Nothing is shared between calls; only the bulk import reuses one
 * connection object, with a transaction around its loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLDBConnection;
using BackendPortal.Models.DTO;
using System.Data;
using BackendPortal.Models;



namespace BackendPortal.DAL
{
    public class PublicacionExternaDAL
    {
        public static PublicacionExternaDTO GetPublicacionExternaByID(int idPublicacionExterna)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("PublicacionExternaID", idPublicacionExterna, ParameterDirection.Input);
            // FirstOrDefault keeps only the first row the procedure returns and yields the DTO
            // type's default when none come back, so callers must handle an ID that matches
            // nothing.
            return CF.Select<PublicacionExternaDTO>("SP_Backend_PublicacionExterna_GetByID", null).FirstOrDefault();
        }

        public static IList<PublicacionExternaDTO> GetPublicacionExternas(QBusqueda busqueda)
        {
            ConnectionFunctions CF = new ConnectionFunctions();

            CF.AddParam("AreaPractica", busqueda.AreaPractica, ParameterDirection.Input);
            CF.AddParam("Autor", busqueda.Autor, ParameterDirection.Input);
            CF.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);
            CF.AddParam("Texto", busqueda.Texto, ParameterDirection.Input);
            // Limit is sent only here; the full export in
            // GetDataTableCompletoByPublicacionExternas passes the same filters without it.
            CF.AddParam("Limit", busqueda.Limit, ParameterDirection.Input);
            return CF.Select<PublicacionExternaDTO>("SP_Backend_PublicacionExterna_Get", null);
        }


        /// <summary>
        /// Only the DTO's id and UsuarioEdicion are read, so a DTO with just those two filled is
        /// enough; the acting user travels with the ID to the procedure.
        /// </summary>
        public static int EliminarPublicacionExterna(PublicacionExternaDTO PublicacionExterna)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("PublicacionExternaID", PublicacionExterna.id, ParameterDirection.Input);
            CF.AddParam("UsuarioEdicion", PublicacionExterna.UsuarioEdicion, ParameterDirection.Input);
            return CF.Update("SP_Backend_PublicacionExterna_DeleteByID", null);
        }

        /// <summary>
        /// habilitado is an int, not a bool, and reaches the procedure unchanged, so which values
        /// are accepted is up to the procedure.
        /// </summary>
        public static int HabilitarPublicacionExterna(int idPublicacionExterna, int habilitado)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("PublicacionExternaID", idPublicacionExterna, ParameterDirection.Input);
            CF.AddParam("Habilitado", habilitado, ParameterDirection.Input);
            return CF.Update("SP_Backend_PublicacionExterna_Habilitar", null);
        }

        /// <summary>
        /// Returns the value the procedure writes to the RetParam output, read through ReturnValue.
        /// </summary>
        public static int InsertPublicacionExterna(PublicacionExternaDTO PublicacionExterna)
        {

            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("AreasPracticas", PublicacionExterna.AreasPracticas, ParameterDirection.Input);
            CF.AddParam("Autores", PublicacionExterna.Autores, ParameterDirection.Input);
            CF.AddParam("Content_en", PublicacionExterna.content_en, ParameterDirection.Input);
            CF.AddParam("Content_es", PublicacionExterna.content_es, ParameterDirection.Input);
            CF.AddParam("Kind", PublicacionExterna.kind, ParameterDirection.Input);
            CF.AddParam("Header_en", PublicacionExterna.header_en, ParameterDirection.Input);
            CF.AddParam("Header_es", PublicacionExterna.header_es, ParameterDirection.Input);
            CF.AddParam("Pub_Date", PublicacionExterna.pub_date, ParameterDirection.Input);
            CF.AddParam("Title_en", PublicacionExterna.title_en, ParameterDirection.Input);
            CF.AddParam("Title_es", PublicacionExterna.title_es, ParameterDirection.Input);
            CF.AddParam("UsuarioAlta", PublicacionExterna.UsuarioAlta, ParameterDirection.Input);
            // The procedure declares this output; its value is read back through ReturnValue.
            CF.AddParam("RetParam", 0, ParameterDirection.Output);

            CF.Insert("SP_Backend_PublicacionExterna_Insert", null);
            return  (int)CF.ReturnValue;
        }

        /// <summary>
        /// Imports a batch inside one transaction. Either every item is inserted and the
        /// transaction is committed, or the first failure rolls back the batch's earlier inserts
        /// and the exception is rethrown. An empty list commits an empty transaction and still
        /// returns true; the method never returns false.
        /// </summary>
        public static bool InsertPublicacionesExternas(IList<PublicacionExternaDTO> list)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            // The transaction opens before the loop so that every Insert below runs on the same
            // connection.
            CF.OpenConnectionTransaction();

            try
            {
                foreach (PublicacionExternaDTO item in list)
                {
                    CF.AddParam("AreasPracticas", item.AreasPracticas, ParameterDirection.Input);
                    CF.AddParam("Autores", item.Autores, ParameterDirection.Input);
                    CF.AddParam("Content_en", item.content_en, ParameterDirection.Input);
                    CF.AddParam("Content_es", item.content_es, ParameterDirection.Input);
                    CF.AddParam("Kind", item.kind, ParameterDirection.Input);
                    CF.AddParam("Header_en", item.header_en, ParameterDirection.Input);
                    CF.AddParam("Header_es", item.header_es, ParameterDirection.Input);
                    // Unlike the single insert, pub_date is parsed here with DateTime.Parse under
                    // the current culture. A null or unparseable value such as "not a date"
                    // throws, which sends the whole batch to the rollback below.
                    CF.AddParam("Pub_Date", DateTime.Parse(item.pub_date), ParameterDirection.Input);
                    CF.AddParam("Title_en", item.title_en, ParameterDirection.Input);
                    CF.AddParam("Title_es", item.title_es, ParameterDirection.Input);
                    // Imported rows are stamped with the fixed user name IMPORT rather than a
                    // value from the item.
                    CF.AddParam("UsuarioAlta", "IMPORT", ParameterDirection.Input);
                    CF.AddParam("RetParam", 0, ParameterDirection.Output);

                    // Imports go through a different procedure from the one
                    // InsertPublicacionExterna uses.
                    CF.Insert("SP_Backend_PublicacionExterna_Import_Insert", null);

                    // The same CF holds parameters across iterations. Clearing after each Insert
                    // keeps the next item from being sent with the previous item's parameters
                    // still in the list.
                    CF.ClearParamList();
                }
            }
            catch (Exception)
            {
                // Rolls back and closes before rethrowing; throw; keeps the original stack trace
                // for the caller.
                CF.CloseConnectionRollbackTransaction();
                throw;
            }

            CF.CloseConnectionCommitTransaction();
            return true;
        }


        /// <summary>
        /// Sends the full content field set that the insert sends, with UsuarioEdicion in place of
        /// UsuarioAlta and PublicacionExternaID to pick the row; no output parameter is declared.
        /// </summary>
        public static int UpdatePublicacionExterna(PublicacionExternaDTO PublicacionExterna)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("AreasPracticas", PublicacionExterna.AreasPracticas, ParameterDirection.Input);
            CF.AddParam("Autores", PublicacionExterna.Autores, ParameterDirection.Input);
            CF.AddParam("Content_en", PublicacionExterna.content_en, ParameterDirection.Input);
            CF.AddParam("Content_es", PublicacionExterna.content_es, ParameterDirection.Input);
            CF.AddParam("Kind", PublicacionExterna.kind, ParameterDirection.Input);
            CF.AddParam("Header_en", PublicacionExterna.header_en, ParameterDirection.Input);
            CF.AddParam("Header_es", PublicacionExterna.header_es, ParameterDirection.Input);
            CF.AddParam("Pub_Date", PublicacionExterna.pub_date, ParameterDirection.Input);
            CF.AddParam("Title_en", PublicacionExterna.title_en, ParameterDirection.Input);
            CF.AddParam("Title_es", PublicacionExterna.title_es, ParameterDirection.Input);
            CF.AddParam("UsuarioEdicion", PublicacionExterna.UsuarioEdicion, ParameterDirection.Input);
            CF.AddParam("PublicacionExternaID", PublicacionExterna.id, ParameterDirection.Input);


            return CF.Update("SP_Backend_PublicacionExterna_Update", null);
        }


        /// <summary>
        /// Returns an untyped DataTable for the full export. It uses the same filters as
        /// GetPublicacionExternas but sends no Limit.
        /// </summary>
        public static DataTable GetDataTableCompletoByPublicacionExternas(QBusqueda busqueda)
        {
            ConnectionFunctions CF = new ConnectionFunctions();

            CF.AddParam("AreaPractica", busqueda.AreaPractica, ParameterDirection.Input);
            CF.AddParam("Autor", busqueda.Autor, ParameterDirection.Input);
            CF.AddParam("FechaDesde", busqueda.FechaDesde, ParameterDirection.Input);
            CF.AddParam("FechaHasta", busqueda.FechaHasta, ParameterDirection.Input);
            CF.AddParam("Texto", busqueda.Texto, ParameterDirection.Input);
            return CF.SelectQuery("SP_Backend_PublicacionExterna_ExportacionCompleta_Get", null);
        }

    }
}
