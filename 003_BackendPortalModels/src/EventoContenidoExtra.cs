/*
 * Represents one extra item of an event edition: a required type code of up to six characters,
 * plus an optional video URL and image file names, each with a length cap.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad EventoContenidoExtra que representa la tabla eventoContenidoExtras de nuestra BD
    /// </summary>
    public class EventoContenidoExtra
    {
        [Column(Name = "Id")]
        public int? Id { get; set; }

        [Column(Name = "EdicionEvento_id")]
        [Required]
        public int EdicionEvento_id { get; set; }

        /// <summary>
        /// Required plus MaxLength(6): blank text fails, "abcdef" passes and any seven-character
        /// value fails.
        /// </summary>
        [Column(Name = "TipoContenido")]
        [Required(ErrorMessage = "El tipo de contenido es requerido")]
        [MaxLength(6)]
        public string TipoContenido { get; set; }

        /// <summary>
        /// MaxLength checks string length during validation, so up to 500 characters pass. Null
        /// passes because nothing requires the field.
        /// </summary>
        [Column(Name = "UrlVideo")]
        [MaxLength(500)]
        public string UrlVideo { get; set; }

        /// <summary>
        /// Both image-name fields allow at most 150 characters.
        /// </summary>
        [Column(Name = "ArchivoImagen")]
        [MaxLength(150)]
        public string ArchivoImagen { get; set; }

        [Column(Name = "NombreArchivoImagen")]
        [MaxLength(150)]
        public string NombreArchivoImagen { get; set; }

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
