/*
 * Represents one content link of an event edition. It points to its edition by EdicionEvento_id
 * and carries an IdOrigenContenido, a column name that EventoContenidoOrigen also maps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad EventoContenido que representa la tabla eventoContenidos de nuestra BD
    /// </summary>
    public class EventoContenido
    {
        /// <summary>
        /// Stays null until Parte is assigned. The setter takes a non-nullable int, so once Parte
        /// is set this field is never null again.
        /// </summary>
        private int? _parte;

        [Column(Name = "Id")]
        public int? Id { get; set; }

        [Column(Name = "EdicionEvento_id")]
        [Required(ErrorMessage = "El id del evento al que pertenece es obligatorio")]
        public int EdicionEvento_id { get; set; }

        [Column(Name = "Url")]
        [Required(ErrorMessage = "La url es obligatoria")]
        public string Url { get; set; }

        [Column(Name = "IdOrigenContenido")]
        public int IdOrigenContenido { get; set; }

        /// <summary>
        /// The getter falls back to 1 while unset, so a fresh instance reads 1 and passes the Range
        /// floor. An assigned 0 reads back as 0 and fails.
        /// </summary>
        [Column(Name = "Parte")]
        [Required(ErrorMessage = "La parte es obligatoria")]
        [Range(1, int.MaxValue, ErrorMessage = "El numero minimo que puedes ingresar es 1")]
        public int Parte { get { return _parte ?? 1; } set { _parte = value; } }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        [Column(Name = "FechaAlta")]
        public DateTime FechaAlta { get; set; }

        [Column(Name = "FechaEdicion")]
        public DateTime FechaEdicion { get; set; }

        [Column(Name = "UsuarioAlta")]
        public string UsuarioAlta { get; set; }

        [Column(Name = "UsuarioEdicion")]
        public string UsuarioEdicion { get; set; }
    }
}
