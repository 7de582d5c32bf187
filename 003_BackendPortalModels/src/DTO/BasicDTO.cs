/*
 * Holds a named list of Basic items with a placeholder text, for building any list in a view.
 */
using System.Collections.Generic;
using BackendPortal.Models.Interfaces;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Usado para crear cualquier lista
    /// </summary>
    public class BasicDTO
    {
        public IList<Basic> iLista { get; set; }
        public string nombre { get; set; }
        public string placeholder { get; set; }

        public BasicDTO()
        {
            // Starts with an empty list so callers can add items without a null check.
            iLista=new List<Basic>();
        }
    }
}
