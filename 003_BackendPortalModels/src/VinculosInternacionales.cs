/*
 * Maps a row of website_vinculo for LINQ to SQL and inherits from Audit. The row holds
 * descriptions and titles in several language columns, an image value, Activo, a required kind and
 * a view order. ImagenUpload has no Column attribute, so it carries a posted file through model
 * binding without being mapped to the table.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Table(Name = "website_vinculo")]
    [Serializable]
    public class VinculosInternacionales : Audit
    {
        #region Columnas BD

        [Column(Name = "id")]
        public int id { get; set; }

        /// <summary>
        /// AllowHtml applies only to description_es and description_en; description has no such
        /// attribute.
        /// </summary>
        [System.Web.Mvc.AllowHtml]
        [Column(Name = "description_es")]
        public string description_es { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Título debe tener un máximo de 50 caracteres.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        [Column(Name = "description")]
        public string description { get; set; }

        [System.Web.Mvc.AllowHtml]
        [Column(Name = "description_en")]
        public string description_en { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Título (en) debe tener un máximo de 50 caracteres.")]
        [Column(Name = "title")]
        public string title { get; set; }

        /// <summary>
        /// title, title_en and title_pt share the 50-character cap of title_es.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Título debe tener un máximo de 50 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage = "El campo Título debe tener un máximo de 50 caracteres.")]
        [Column(Name = "title_pt")]
        public string title_pt { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo imagen debe tener un máximo de 100 caracteres.")]
        [Column(Name = "image")]
        public string image { get; set; }

        [Column(Name = "Activo")]
        public Boolean Activo { get; set; }

        /// <summary>
        /// TipoVinculo reads the kind column. Because it is nullable, Required rejects a request
        /// with no kind, while any integer value passes.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Tipo es obligatorio.")]
        [Column(Name = "kind")]
        public int? TipoVinculo { get; set; }
        
        public System.Web.HttpPostedFileBase ImagenUpload { get; set; }

        /// <summary>
        /// Null passes the Range check, 0 passes and -1 fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(0, Int32.MaxValue, ErrorMessage = "El campo Orden no puede ser negativo.")]
        [Column(Name = "view_order")]
        public int? view_order { get; set; }
        #endregion
    }
}
