/*
 * DTO subclasses of general-content entities. Most are serializable and add nothing. Slide,
 * Brochure and DoingBusiness add posted files for their upload forms.
 */
using System;
using System.Web;
using BackendPortal.Models.Interfaces;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Unlike the other classes here, it has no Serializable attribute.
    /// </summary>
    public class SlideDTO : Slide
    {
        public HttpPostedFileBase imageUpload { get; set; }
    }

    [Serializable]
    public class TextosMetaDTO : TextosMeta
    {
    }

    [Serializable]
    public class BrochureDTO : Brochure
    {
        /// <summary>
        /// One upload for each language, matching the _es and _en suffixes.
        /// </summary>
        public HttpPostedFileBase brochure_Upload_es { get; set; }
        public HttpPostedFileBase brochure_Upload_en { get; set; }
    }

    [Serializable]
    public class PanelesDTO : Paneles
    {
    }

    [Serializable]
    public class DoingBusinessDTO : DoingBusiness
    {
        /// <summary>
        /// As in BrochureDTO, there is one posted file for each language.
        /// </summary>
        public HttpPostedFileBase doing_business_Upload_es { get; set; }
        public HttpPostedFileBase doing_business_Upload_en { get; set; }
    }

    [Serializable]
    public class ProbonoDTO : Probono
    {
    }

    [Serializable]
    public class AvisoLegalDTO :AvisoLegal
    {
    }

    [Serializable]
    public class PerfilDeEstudioDTO: PerfilDeEstudio
    {
    }
}
