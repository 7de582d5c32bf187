/*
 * Static data-access methods for practice areas. Each call creates its own ConnectionFunctions,
 * adds named parameters taken from an id or a DTO, and runs one stored procedure. Results come
 * back as DTO lists, a single DTO, or the raw result of Update or Insert. No state is shared
 * between calls. InsertAreaPractica writes the new identity back into the caller's DTO, which
 * gives the id needed by InsertItems and GetItemsByArea. InsertItems is the only multi-step path:
 * it clears the area's items and then inserts each item inside one transaction.
 */
using SQLDBConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Data;

namespace BackendPortal.DAL
{
    public class AreaPracticaDAL
    {
        /// <summary>
        /// Returns every row the list procedure yields, mapped to AreaPracticaDTO, with no filter
        /// parameters.
        /// </summary>
        public static IList<AreaPracticaDTO> GetAreasPracticas()
        {
            var conn = new ConnectionFunctions();

            return conn.Select<AreaPracticaDTO>(@"SP_Backend_AreaPractica_Get");
        }

        public static AreaPracticaDTO GetAreaPracticaByID(int idAreaPractica)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreaPracticaID", idAreaPractica
                                    , System.Data.ParameterDirection.Input);

            // FirstOrDefault gives null when no row matches the id, so callers must check for null
            // instead of catching an exception.
            return conn.Select<AreaPracticaDTO>(@"SP_Backend_AreaPractica_GetByID").FirstOrDefault();
        }

        /// <summary>
        /// Only the id and the editing user are sent; all other DTO fields are ignored here.
        /// </summary>
        public static int EliminarAreaPractica(AreaPracticaDTO areaPractica)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreaPracticaID", areaPractica.id
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("UsuarioEdicion", areaPractica.UsuarioEdicion
                                    , System.Data.ParameterDirection.Input);

            return conn.Update(@"SP_Backend_AreaPractica_DeleteByID");
        }

        /// <summary>
        /// The two combo lookups return Basic items, not full AreaPracticaDTO rows like
        /// GetAreasPracticas.
        /// </summary>
        public static IList<Basic> ObtenerAreasPracticas()
        {
            var conn = new ConnectionFunctions();

            return conn.Select<Basic>(@"SP_Backend_AreaPractica_ComboAreasPracticas_Get");
        }
        public static IList<Basic> ObtenerResponsables()
        {
            var conn = new ConnectionFunctions();

            return conn.Select<Basic>(@"SP_Backend_AreaPractica_ComboResponsables_Get");
        }

        /// <summary>
        /// Insert and Update send the same content fields. Insert adds UsuarioAlta and an identity
        /// parameter, while Update adds AreaPracticaID and UsuarioEdicion. When a new column is
        /// added, both lists must be kept in step.
        /// </summary>
        public static bool InsertAreaPractica(AreaPracticaDTO areaPractica)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreaPracticaPadreID", areaPractica.parent_id
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Responsables", areaPractica.Responsables
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Name_es", areaPractica.name_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Name_en", areaPractica.name_en
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Header_es", areaPractica.Header_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Header_en", areaPractica.Header_en
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Description_es", areaPractica.description_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Description_en", areaPractica.description_en
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Slug", areaPractica.slug
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("UsuarioAlta", areaPractica.UsuarioAlta
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Premio_es", areaPractica.premio_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Premio_en", areaPractica.premio_en
                                    , System.Data.ParameterDirection.Input);

            // The identity parameter has to be registered before Insert runs so that IdentityValue
            // can be read afterwards.
            conn.AddIdentityParam();

            var ret = conn.Insert(@"SP_Backend_AreaPractica_Insert");

            // This mutates the caller's DTO so it carries the new id. The cast to int needs
            // IdentityValue to hold a boxed int.
            areaPractica.id = (int)conn.IdentityValue;

            return ret;
        }

        /// <summary>
        /// Returns Update's int result unchanged; no check is made on it here.
        /// </summary>
        public static int UpdateAreaPractica(AreaPracticaDTO areaPractica)
        {
            var conn = new ConnectionFunctions();

            conn.AddParam("AreaPracticaPadreID", areaPractica.parent_id
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Responsables", areaPractica.Responsables
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Name_es", areaPractica.name_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Name_en", areaPractica.name_en
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Header_es", areaPractica.Header_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Header_en", areaPractica.Header_en
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Description_es", areaPractica.description_es
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Description_en", areaPractica.description_en
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Slug", areaPractica.slug
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("AreaPracticaID", areaPractica.id
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("UsuarioEdicion", areaPractica.UsuarioEdicion
                                    , System.Data.ParameterDirection.Input);

            conn.AddParam("Premio_es", areaPractica.premio_es
                                    , System.Data.ParameterDirection.Input);
            conn.AddParam("Premio_en", areaPractica.premio_en
                                    , System.Data.ParameterDirection.Input);

            return conn.Update(@"SP_Backend_AreaPractica_Update");
        }

        /// <summary>
        /// Replaces the whole item set of an area. It deletes first and then inserts one row per
        /// item, all in one transaction, so an empty list leaves the area with no items after the
        /// commit.
        /// </summary>
        public static bool InsertItems(List<AreaPracticaItem> items, int idAreaPractica)
        {
            var conn = new ConnectionFunctions();
            // The transaction is opened before the try block so that both the commit path and the
            // rollback path have a transaction to end.
            conn.OpenConnectionTransaction();

            try
            {
                conn.AddParam("IdAreaPractica", idAreaPractica);
                // The ConTransaccion variants make the delete and the inserts run on the open
                // transaction.
                conn.UpdateConTransaccion(@"SP_Backend_AreaPractica_BorrarItems");

                foreach (var item in items)
                {
                    // Clearing the list is required because it still holds IdAreaPractica from the
                    // delete, or the previous item's parameters. Without it, the parameters would
                    // pile up and be sent again.
                    conn.ClearParamList();
                    conn.AddParam("IdAreaPractica", idAreaPractica);
                    conn.AddParam("Item_es", item.Item_es);
                    conn.AddParam("Item_en", item.Item_en);
                    conn.InsertConTransaccion(@"SP_Backend_AreaPractica_InsertItem");
                }

                conn.CloseConnectionCommitTransaction();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure undoes the delete and every earlier insert before the exception is
                // rethrown, so the area keeps its old items.
                conn.CloseConnectionRollbackTransaction();
                throw ex;
            }
        }

        public static IList<AreaPracticaItem> GetItemsByArea(int idArea)
        {
            var conn = new ConnectionFunctions();
            // The parameter is named IdArea here, while the writes use IdAreaPractica; each name
            // must match its own procedure.
            conn.AddParam("IdArea", idArea);
            return conn.Select<AreaPracticaItem>(@"SP_Backend_AreaPractica_Items_GetByArea");
        }
    }
}
