/*
 * Holds Modo, Titulo, a urlDescargaAdjunto string and a CasoDeEstudio. The constructor creates the
 * CasoDeEstudio, so Caso starts non-null.
 */
using System;

namespace BackendPortal.Models.VM
{
    public class CasosDeEstudioVM
    {
        public string Modo { get; set; }
        public string Titulo { get; set; }

        public String urlDescargaAdjunto { get; set; }

        public CasoDeEstudio Caso { get; set; }

        public CasosDeEstudioVM()
        {
            Caso = new CasoDeEstudio();
        }
    }
}
