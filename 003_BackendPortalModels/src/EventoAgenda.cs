/*
 * Represents one agenda item of an event edition, tied to it by IdEdicionEvento, with titles and
 * HTML content in each language. Fecha stores whatever it is given in _fecha but returns only the
 * text before the first space. A value that carries a time part therefore reads back as its first
 * part alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad EventoAgenda que representa la tabla eventoAgenda de nuestra BD
    /// </summary>
    public class EventoAgenda
    {
        /// <summary>
        /// Backing store for Fecha. It keeps the full assigned text, including anything after a
        /// space.
        /// </summary>
        private string _fecha;

        [Column(Name = "Id")]
        public int? Id { get; set; }

        [Column(Name = "EdicionEvento_id")]
        [Required]
        public int IdEdicionEvento { get; set; }

        [Column(Name = "Fecha")]
        [Required(ErrorMessage = "La fecha es obligatoria")]
        public string Fecha
        {
            get
            {
                // Null becomes an empty string, so Required on Fecha reports a missing date
                // instead of the getter throwing.
                if (_fecha == null) { return ""; } 
                // Splitting on a space keeps piece 0, so "a b c" reads back as "a". Text with no
                // space comes back whole, and text that starts with a space reads back empty.
                return _fecha.Split(' ')[0];
            }
            set 
            { 
                _fecha = value; 
            }
        }

        [Column(Name = "Hora")]
        [Required(ErrorMessage = "La hora es obligatoria")]
        public string Hora { get; set; }

        [Column(Name = "Titulo_es")]
        [Required(ErrorMessage = "El titulo español es obligatorio")]
        public string TituloEs { get; set; }

        [Column(Name = "Titulo_en")]
        [Required(ErrorMessage = "El titulo ingles es obligatorio")]
        public string TituloEn { get; set; }

        [Column(Name = "Contenido_es")]
        [AllowHtml]
        public string ContenidoEs { get; set; }

        [Column(Name = "Contenido_en")]
        [AllowHtml]
        public string ContenidoEn { get; set; }

        [Column(Name = "Idioma")]
        public string Idioma { get; set; }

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
