/*
 * Describes one podcast episode row, linked to its podcast by PodcastId, and serves as the
 * validated model for an episode form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Web.Script.Serialization;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad EpisodioPodcast que representa la tabla episodioPodcast de nuestra BD
    /// </summary>
    public class EpisodioPodcast
    {
        [Column(Name = "Episodio_Id")]
        public int Id { get; set; }

        [Column(Name = "Podcast_Id")]
        public int PodcastId { get; set; }

        /// <summary>
        /// Range(1, int.MaxValue) rejects 0, the int default, and any negative number; 1 passes.
        /// </summary>
        [Column(Name = "Numero")]
        [Required(ErrorMessage = "El numero del episodio es requerido")]
        [Range(1, int.MaxValue, ErrorMessage = "Debe ser un numero mayor o igual a 1")]
        public int Numero { get; set; }

        [Column(Name = "Titulo_es")]
        [Required(ErrorMessage = "El Titulo (es) del episodio es requerido")]
        public string Titulo_es { get; set; }

        [Column(Name = "Titulo_en")]
        [Required(ErrorMessage = "El titulo (en) del episodio es requerido")]
        public string Titulo_en { get; set; }

        /// <summary>
        /// The date is kept as text, so validation checks only that it is present, not its format.
        /// </summary>
        [Column(Name = "Fecha")]
        [Required(ErrorMessage = "La fecha del episodio es requerido")]
        public string Fecha { get; set; }

        /// <summary>
        /// Same range rule as Numero: a duration of 0 fails and 1 passes.
        /// </summary>
        [Column(Name = "Duracion")]
        [Required(ErrorMessage = "La duracion del episodio es requerido")]
        [Range(1, int.MaxValue, ErrorMessage = "Debe ser un numero mayor o igual a 1")]
        public int Duracion { get; set; }

        [Column(Name = "Link_Spotify")]
        public string SpotifyLink { get; set; }

        [Column(Name = "Link_ITunes")]
        public string ITunesLink { get; set; }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an instance whose audit dates are never set holds
        /// DateTime.MinValue.
        /// </summary>
        [Column(Name = "FechaAlta")]
        public DateTime FechaAlta { get; set; }

        [Column(Name = "FechaEdicion")]
        public DateTime FechaEdicion { get; set; }

        /// <summary>
        /// Audit user fields paired with FechaAlta and FechaEdicion; no attribute validates them.
        /// </summary>
        [Column(Name = "UsuarioAlta")]
        public String UsuarioAlta { get; set; }

        [Column(Name = "UsuarioEdicion")]
        public String UsuarioEdicion { get; set; }

        [Column(Name = "Picture")]
        public string Picture { get; set; }

        [Column(Name = "Picture_description")]
        public string PictureDescription { get; set; }

        /// <summary>
        /// Explicit parameterless constructor that sets nothing, so every property starts at its
        /// type's default.
        /// </summary>
        public EpisodioPodcast() { }
    }
}
