/*
 * Pass-through to PodcastDAL for podcasts and their episodes. The podcast-level methods cover
 * list, single fetch, save, picture rename, visibility, delete and edit. The EPISODIOS region
 * mirrors these per episode, keyed by idPodcast or idEpisodio. Return types vary by call (int,
 * bool or nothing) and are the DAL's own.
 */
using BackendPortal.DAL;
using BackendPortal.Models;
using BackendPortal.Models.DTO;
using System.Collections.Generic;

namespace BackendPortal.BLL
{
    public class PodcastBLL
    {
        /// <summary>
        /// Obtener is overloaded: without an argument it returns the list from
        /// PodcastDAL.Obtener(), and with an id it returns a single podcast.
        /// </summary>
        public static IList<PodcastDTO> Obtener()
        {
            return PodcastDAL.Obtener();
        }

        public static PodcastDTO Obtener(int id)
        {
            return PodcastDAL.Obtener(id);
        }

        /// <summary>
        /// Guardar returns an int from the DAL, while Editar is a separate call that maps to
        /// PodcastDAL.EditarPodcast and returns a bool.
        /// </summary>
        public static int Guardar(PodcastDTO podcast)
        {
            return PodcastDAL.Guardar(podcast);
        }

        public static int NormalizarPicture(int idPodcast, string nuevoNombre)
        {
            return PodcastDAL.NormalizarPicture(idPodcast, nuevoNombre);
        }

        public static bool Habilitar(int id,bool visible)
        {
            return PodcastDAL.Habilitar(id,visible);
        }
        public static bool Eliminar(int id)
        {
            return PodcastDAL.Eliminar(id);
        }
        public static bool Editar(PodcastDTO podcast)
        {
            return PodcastDAL.EditarPodcast(podcast);
        }

        #region EPISODIOS
        public static int InsertEpisodio(EpisodioPodcastDTO episodio)
        {
            return PodcastDAL.InsertEpisodio(episodio);
        }
        public static List<EpisodioPodcastDTO> ObtenerEpisodios(int idPodcast)
        {
            return PodcastDAL.ObtenerEpisodios(idPodcast);
        }
        public static EpisodioPodcastDTO ObtenerEpisodio(int idEpisodio)
        {
            return PodcastDAL.ObtenerEpisodio(idEpisodio);
        }
        /// <summary>
        /// Returns nothing, so callers cannot learn from this method whether the update took
        /// effect.
        /// </summary>
        public static void UpdateEpisodio(EpisodioPodcastDTO episodio)
        {
             PodcastDAL.UpdateEpisodio(episodio);
        }
        public static int EliminarEpisodio(int idEpisodio)
        {
            return PodcastDAL.EliminarEpisodio(idEpisodio);
        }
        /// <summary>
        /// Passes the new picture file name for the given episode to the data layer.
        /// </summary>
        public static int NormalizarEpisodioPicture(int idEpisodio, string nuevoNombre)
        {
            return PodcastDAL.NormalizarEpisodioPicture(idEpisodio, nuevoNombre);
        }
       
        #endregion
    }
}
