using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    /// <summary>
    /// Modelo del modal de importación (ModalImportar): qué se importa y con qué plantilla
    /// </summary>
    public class Modo
    {
        /// <summary>
        /// None of these properties carries a Column attribute, so attribute-based mapping does not
        /// bind them to columns.
        /// </summary>
        public string modo { get; set; }

        public string titulo { get; set; }

        public string template { get; set; }

        public string opcionDeImportacion { get; set; }

        public string Descripcion { get; set; }

        public Int32 Action { get; set; }

    }
}
