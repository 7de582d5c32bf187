/*
 * Reads and writes podcasts and their episodes by calling named database procedures, one static
 * method per procedure. Each method creates its own ConnectionFunctions, adds named parameters to
 * it, then makes a single Select, SelectEscalar or Update call, so no instance is shared between
 * calls and no call order is needed. Inserts return the new id from SelectEscalar<int>. Updates
 * and deletes return the affected-row count or a bool derived from it. Episodes belong to a
 * podcast through IdPodcast, which is passed when an episode is inserted and when a podcast's
 * episodes are listed.
 */
using BackendPortal.Models.DTO;
using SQLDBConnection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackendPortal.DAL
{
    /// <summary>
    /// Holds only static methods and no fields, so callers never create an instance.
    /// </summary>
    public class PodcastDAL
    {

        #region Metodos CRUD

        /// <summary>
        /// Obtener registros de podcasts
        /// </summary>
        /// <returns></returns>
        public static IList<PodcastDTO> Obtener()
        {
            var connFunctions = new ConnectionFunctions();
            // No parameters are added, so every row the procedure returns is mapped to a
            // PodcastDTO.
            return connFunctions.Select<PodcastDTO>("SP_Backend_Podcast_Get");
        }

        /// <summary>
        /// Obtener Podcast por Id
        /// </summary>
        /// <param name="id">Id del podcast</param>
        /// <returns></returns>
        public static PodcastDTO Obtener(int id)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("Id", id);
            // FirstOrDefault keeps the first mapped row and gives null when the procedure returns
            // none, so callers must handle a missing podcast.
            return connFunctions.Select<PodcastDTO>("SP_Backend_Podcast_GetById").FirstOrDefault();
        }

        /// <summary>
        /// Guardar Podcast en la base de datos
        /// </summary>
        /// <param name="podcast">Podcast a guardar</param>
        /// <returns>Id del Podcast guardado</returns>
        public static int Guardar(PodcastDTO podcast)
        {
            // Sends only the creation fields and UsuarioAlta; no Id is passed because the
            // procedure assigns it.
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("Picture", podcast.Picture);
            connFunctions.AddParam("Picture_description", podcast.PictureDescription);
            connFunctions.AddParam("Titulo_es", podcast.Titulo_es);
            connFunctions.AddParam("Meta_title_es", podcast.MetaTitle_es);
            connFunctions.AddParam("Meta_description_es", podcast.MetaDescription_es);
            connFunctions.AddParam("Titulo_en", podcast.Titulo_en);
            connFunctions.AddParam("Meta_description_en", podcast.MetaDescription_en);
            connFunctions.AddParam("Meta_title_en", podcast.MetaTitle_en);
            connFunctions.AddParam("Slug", podcast.Slug);
            connFunctions.AddParam("UsuarioAlta", podcast.UsuarioAlta);
            // Declares an output parameter RetParam with a starting value of 0, alongside the
            // input fields.
            connFunctions.AddParam("RetParam", 0, System.Data.ParameterDirection.Output);
            // The returned id is the scalar that SelectEscalar<int> reads from the insert
            // procedure.
            return connFunctions.SelectEscalar<int>("SP_Backend_Podcast_Insert");
        }

        /// <summary>
        /// Modificar el nombre de la imagen del Podcast cuando se hace refactoring
        /// </summary>
        /// <param name="idPodcast">Id del Podcast</param>
        /// <param name="nuevoNombre">Nuevo nombre del archivo</param>
        /// <returns>Numero de filas afectadas</returns>
        public static int NormalizarPicture(int idPodcast, string nuevoNombre)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("PodcastID", idPodcast);
            connFunctions.AddParam("Picture", nuevoNombre);
            // Changes only the stored picture file name for that podcast and returns the
            // affected-row count, so 0 means no change was made.
            return connFunctions.Update("SP_Backend_Podcast_Picture_Normalizar");
        }

        /// <summary>
        /// Habilitar/Deshabilitar Podcast
        /// </summary>
        /// <param name="id">Id del Podcast</param>
        /// <param name="visible">Indica si el Podcast va a ser visible o no</param>
        /// <returns>Indica si la consulta se concreto</returns>
        public static bool Habilitar(int id, bool visible)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("Id", id);
            connFunctions.AddParam("Visible", visible);
            int rows = connFunctions.Update("SP_Backend_Podcast_Habilitar");
            // Turns the row count into a flag: 0 gives false, and any other value, including a
            // negative one, gives true.
            return (rows != 0);
        }

        /// <summary>
        /// Eliminar Podcast
        /// </summary>
        /// <param name="id">Id del Podcast</param>
        /// <returns>Indica si la consulta se concreto</returns>
        public static bool Eliminar(int id)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("Id", id);
            int rows = connFunctions.Update("SP_Backend_Podcast_Eliminar");
            // The same count-to-bool rule as Habilitar applies: only a count of 0 reports failure.
            return (rows != 0);
        }

        /// <summary>
        /// Modificar registro de bd
        /// </summary>
        /// <param name="podcastDTO"></param>
        /// <returns></returns>
        public static bool EditarPodcast(PodcastDTO podcastDTO)
        {
            var connFunctions = new ConnectionFunctions();
            // The key is sent as Podcast_Id, while Habilitar and Eliminar send Id and
            // NormalizarPicture sends PodcastID. Each procedure has its own key name, so copy the
            // name used by the method that calls the same procedure.
            connFunctions.AddParam("Podcast_Id", podcastDTO.Id);
            connFunctions.AddParam("Picture", podcastDTO.Picture);
            connFunctions.AddParam("Picture_description", podcastDTO.PictureDescription);
            connFunctions.AddParam("Titulo_es", podcastDTO.Titulo_es);
            connFunctions.AddParam("Meta_title_es", podcastDTO.MetaTitle_es);
            connFunctions.AddParam("Meta_description_es", podcastDTO.MetaDescription_es);
            connFunctions.AddParam("Titulo_en", podcastDTO.Titulo_en);
            connFunctions.AddParam("Meta_title_en", podcastDTO.MetaTitle_en);
            connFunctions.AddParam("Meta_description_en", podcastDTO.MetaDescription_en);
            connFunctions.AddParam("Slug", podcastDTO.Slug);
            // Edits record UsuarioEdicion, while Guardar records UsuarioAlta.
            connFunctions.AddParam("UsuarioEdicion", podcastDTO.UsuarioEdicion);
            int rows = connFunctions.Update("SP_Backend_Podcast_Update");
            return (rows != 0);
        }

        #endregion

        #region Episodio %%% Significa que es lo mismo pero para episodios

        /// <summary>
        /// Inserts an episode under the podcast given by PodcastId and returns the scalar that
        /// SelectEscalar&lt;int&gt; reads, in the same way as Guardar.
        /// </summary>
        public static int InsertEpisodio(EpisodioPodcastDTO episodio)
        {
            // The date is converted before any parameter is added, so if the conversion fails it
            // throws before the database is reached.
            var fechaParsed = Convert.ToDateTime(episodio.Fecha);

            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("IdPodcast", episodio.PodcastId);
            connFunctions.AddParam("NumeroEpisodio", episodio.Numero);
            connFunctions.AddParam("TituloES", episodio.Titulo_es);
            connFunctions.AddParam("TituloEN", episodio.Titulo_en);
            connFunctions.AddParam("Fecha", fechaParsed);
            connFunctions.AddParam("Duracion", episodio.Duracion);
            connFunctions.AddParam("LinkSpotify", episodio.SpotifyLink);
            connFunctions.AddParam("LinkITunes", episodio.ITunesLink);
            connFunctions.AddParam("UsuarioAlta", episodio.UsuarioAlta);
            connFunctions.AddParam("Picture", episodio.Picture);
            connFunctions.AddParam("PictureDescription", episodio.PictureDescription);
            // Practice areas and authors each go in as a single parameter taken straight from the
            // DTO.
            connFunctions.AddParam("PracticeAreas", episodio.AreasPracticas);
            connFunctions.AddParam("Profesionales", episodio.Autores); //SELECCION PROFESIONALES
            connFunctions.AddParam("RetParam", 0, System.Data.ParameterDirection.Output);

            return connFunctions.SelectEscalar<int>("SP_Backend_Episodio_Insert");
        }

        public static List<EpisodioPodcastDTO> ObtenerEpisodios(int idPodcast)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("IdPodcast", idPodcast);

            // Copies the mapped rows into a new List to match the return type; an empty result
            // gives an empty list.
            return connFunctions.Select<EpisodioPodcastDTO>("SP_Backend_Episodio_GetEpisodios").ToList();
        }

        public static EpisodioPodcastDTO ObtenerEpisodio(int idEpisodio)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("IdEpisodio", idEpisodio);

            // Gives null when no episode has that id.
            return connFunctions.Select<EpisodioPodcastDTO>("SP_Backend_Episodio_Get").FirstOrDefault();
        }

        public static void UpdateEpisodio(EpisodioPodcastDTO episodio)
        {
            var connFunctions = new ConnectionFunctions();
            // Unlike InsertEpisodio, no IdPodcast or UsuarioAlta is sent; the episode is found by
            // its own id, and UsuarioEdicion is sent in their place.
            connFunctions.AddParam("IdEpisodio", episodio.Id);
            connFunctions.AddParam("NumeroEpisodio", episodio.Numero);
            connFunctions.AddParam("TituloES", episodio.Titulo_es);
            connFunctions.AddParam("TituloEN", episodio.Titulo_en);
            connFunctions.AddParam("Fecha", Convert.ToDateTime(episodio.Fecha));
            connFunctions.AddParam("Duracion", episodio.Duracion);
            connFunctions.AddParam("LinkSpotify", episodio.SpotifyLink);
            connFunctions.AddParam("LinkITunes", episodio.ITunesLink);
            connFunctions.AddParam("UsuarioEdicion", episodio.UsuarioEdicion);
            connFunctions.AddParam("Picture", episodio.Picture);
            connFunctions.AddParam("PictureDescription", episodio.PictureDescription);
            connFunctions.AddParam("PracticeAreas", episodio.AreasPracticas);
            connFunctions.AddParam("Profesionales", episodio.Autores); //SELECCION PROFESIONALES

            // The row count is discarded, so callers cannot tell whether an episode was actually
            // updated.
            connFunctions.Update("SP_Backend_Episodio_Update");
        }

        /// <summary>
        /// Eliminar episodio
        /// </summary>
        /// <param name="idEpisodio">Id del Episodio</param>
        /// <returns>Numero de filas afectadas</returns>
        public static int EliminarEpisodio(int idEpisodio)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("IdEpisodio", idEpisodio);
            // Returns the affected-row count rather than a bool, unlike Eliminar for podcasts.
            return connFunctions.Update("SP_Backend_Episodio_Eliminar");
        }

        /// <summary>
        /// Modificar el nombre de la imagen del Episodio cuando se hace refactoring
        /// </summary>
        /// <param name="idEpisodio">Id del Episodio</param>
        /// <param name="nuevoNombre">Nuevo nombre del archivo</param>
        /// <returns>Numero de filas afectadas</returns>
        public static int NormalizarEpisodioPicture(int idEpisodio, string nuevoNombre)
        {
            var connFunctions = new ConnectionFunctions();
            connFunctions.AddParam("EpisodioID", idEpisodio);
            connFunctions.AddParam("Picture", nuevoNombre);
            // The key is sent as EpisodioID, which differs from the IdEpisodio used by the other
            // episode methods.
            return connFunctions.Update("SP_Backend_Episodio_Picture_Normalizar");
        }

        #endregion


    }
}
