/*
 * Bundles one CV's personal data with its experience, education and language lists so they travel
 * as one object.
 */
using System.Collections.Generic;
using BackendPortal.Models.DTO;

namespace BackendPortal.Models
{
    public class CVGeneratorHTMLData
    {
        public CVDatosDTO datos { get; set; }
        public IList<CVExperienciaDTO> experiencia { get; set; }
        public IList<CVEducacionDTO> educacion { get; set; }
        public IList<CVIdiomaDTO> idiomas { get; set; }
        
    }
}
