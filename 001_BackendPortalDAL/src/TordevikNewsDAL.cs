/*
 * Manages news issue records, each holding a date, a number, and _es and _en titles and links.
 * Methods cover enabling, deleting by id with the editing user, inserting and updating. Each runs
 * one stored procedure on a new ConnectionFunctions. The insert returns the new row's identity,
 * and the others return Update's int result.
 */
using System;
using SQLDBConnection;
using BackendPortal.Models.DTO;
using System.Data;
using BackendPortal.Models;



namespace BackendPortal.DAL
{
    public class TordevikNewsDAL
    {
        /// <summary>
        /// id is the newsletter issue's id; habilitado is passed through as an int flag.
        /// </summary>
        public static int HabilitarTordevikNews(Int32 id, int habilitado)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("id", id, ParameterDirection.Input);
            CF.AddParam("Habilitado", habilitado, ParameterDirection.Input);

            return CF.Update("SP_Backend_TordevikNews_Habilitar", null);

        }

        /// <summary>
        /// Takes the id and the user as plain arguments rather than a DTO, unlike the slide and
        /// publication deletes.
        /// </summary>
        public static int Eliminar(int id, string usuarioEdicion)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("id", id, ParameterDirection.Input);
            CF.AddParam("UsuarioEdicion", usuarioEdicion, ParameterDirection.Input);

            return CF.Update("SP_Backend_TordevikNews_DeleteByID", null);
        }

        /// <summary>
        /// Unlike the slide and publication inserts, which read a RetParam output through
        /// ReturnValue, this insert registers an identity parameter and returns IdentityValue.
        /// </summary>
        public static int Insertar(TordevikNews tordevikNews)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("date", tordevikNews.date, ParameterDirection.Input);
            CF.AddParam("nro", tordevikNews.nro, ParameterDirection.Input);
            CF.AddParam("title_es", tordevikNews.title_es, ParameterDirection.Input);
            CF.AddParam("title_en", tordevikNews.title_en, ParameterDirection.Input);
            CF.AddParam("link_es", tordevikNews.link_es, ParameterDirection.Input);
            CF.AddParam("link_en", tordevikNews.link_en, ParameterDirection.Input);
            CF.AddParam("UsuarioAlta", tordevikNews.UsuarioAlta, ParameterDirection.Input);
            CF.AddIdentityParam();
            CF.Insert("SP_Backend_TordevikNews_Insert", null);
            // IdentityValue is read only after Insert has run, and the cast expects it to hold an
            // int at that point.
            return (int)CF.IdentityValue;
        }

        /// <summary>
        /// Sends the same fields as Insertar, plus id to pick the row and UsuarioEdicion in place
        /// of UsuarioAlta.
        /// </summary>
        public static int Actualizar(TordevikNews tordevikNews)
        {
            ConnectionFunctions CF = new ConnectionFunctions();
            CF.AddParam("id", tordevikNews.id, ParameterDirection.Input);
            CF.AddParam("date", tordevikNews.date, ParameterDirection.Input);
            CF.AddParam("nro", tordevikNews.nro, ParameterDirection.Input);
            CF.AddParam("title_es", tordevikNews.title_es, ParameterDirection.Input);
            CF.AddParam("title_en", tordevikNews.title_en, ParameterDirection.Input);
            CF.AddParam("link_es", tordevikNews.link_es, ParameterDirection.Input);
            CF.AddParam("link_en", tordevikNews.link_en, ParameterDirection.Input);
            CF.AddParam("UsuarioEdicion", tordevikNews.UsuarioEdicion, ParameterDirection.Input);
            return CF.Update("SP_Backend_TordevikNews_Update", null);
        }
    }
}
