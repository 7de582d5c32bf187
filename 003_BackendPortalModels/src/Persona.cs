/*
 * Serializable record of a person's names and internal phone number. Telefono reads the
 * NumeroInternoTelefonico column, and the class has no Table attribute.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Serializable]
    public class Persona
    {

        [Column(Name = "Apellido")]
        public string Apellido { get; set; }

        [Column(Name = "Nombre")]
        public string Nombre { get; set; }

        [Column(Name = "NombreCompleto")]
        public string NombreCompleto { get; set; }

        [Column(Name = "NumeroInternoTelefonico")]
        public string Telefono { get; set; }
    }
}
