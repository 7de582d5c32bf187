/*
 * Holds a list of BasicS with nombre and placeholder. The constructor starts iLista as an empty
 * list rather than null.
 */
using System.Collections.Generic;

namespace BackendPortal.Models.VM
{
    public class BasicSVM
    {
        public IList<BasicS> iLista { get; set; }
        public string nombre { get; set; }
        public string placeholder { get; set; }
        public BasicSVM()
        {
            iLista = new List<BasicS>();
        }
    }
}
