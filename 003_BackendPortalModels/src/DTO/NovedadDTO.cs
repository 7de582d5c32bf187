using System.Web;
using System.Data.Linq.Mapping;
using BackendPortal.Models.CustomAttributes;
using BackendPortal.Models.Interfaces;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Novedad plus its areas, professionals, slug and posted image. Implements ISlug so the Excel
    /// import can fill slug from title_es (IImagen comes from Novedad).
    /// </summary>
    public class NovedadDTO : Novedad, ISlug
    {
        /// <summary>
        /// Excel Order fills the two positions Novedad leaves free: areas fourth, professionals
        /// seventh.
        /// </summary>
        [Excel(Order = 4)]
        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        [Excel(Order = 7)]
        [Column(Name = "Profesionales")]
        public string Profesionales { get; set; }

        [Column(Name = "slug")]
        public string slug { get; set; }

        [Column(Name = "ImagenEsVertical")]
        public bool? ImagenEsVertical { get; set; }

        /// <summary>
        /// Sent only by the Excel import (the form uses ImagenEsVertical).
        /// </summary>
        public bool? EsVertical { get; set; }

        /// <summary>
        /// Uploaded image; not mapped, only the resulting file name is stored.
        /// </summary>
        public HttpPostedFileBase ImagenUpload { get; set; }
    }
}
