/*
 * Represents one row of Control_Contactos: two ids, the contact's name and contact details, a
 * subject and a comment. No field carries a validation attribute, so this type checks no input.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad ModuloContacto que representa la tabla Control_Contactos de nuestra BD
    /// </summary>
    [Table(Name = "Control_Contactos")]

    public class ModuloContacto
    {
        [Column(Name = "contacto_id")]
        public Int32 contacto_id { get; set; }

        /// <summary>
        /// Non-nullable ids, so an instance left unset holds 0 in each.
        /// </summary>
        [Column(Name = "visitante_id")]
        public Int32 visitante_id { get; set; }

        [Column(Name = "Nombre")]
        public String Nombre { get; set; }

        [Column(Name = "Apellido")]
        public String Apellido { get; set; }

        [Column(Name = "Email")]
        public String Email { get; set; }

        [Column(Name = "Telefono")]
        public String Telefono { get; set; }

        [Column(Name = "Cargo")]
        public String Cargo { get; set; }

        [Column(Name = "Empresa")]
        public String Empresa { get; set; }

        [Column(Name = "Asunto")]
        public String Asunto { get; set; }

        [Column(Name = "Comentario")]
        public String Comentario { get; set; }

        /// <summary>
        /// Stored as text, unlike the DateTime FechaAlta of the event and podcast types.
        /// </summary>
        [Column(Name = "FechaAlta")]
        public String FechaAlta { get; set; }
    }
}
