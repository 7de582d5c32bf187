/*
 * Maps a row of website_ranking for LINQ to SQL and inherits from Audit. The row holds Spanish and
 * English title, subtitle and description, a year, an order and an image, with length limits
 * checked by DataAnnotations.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Table(Name = "website_ranking")]
    [Serializable]
    public class Ranking : Audit
    {
        #region Columnas BD

        [Column(Name = "id")]
        public int id { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo Título (es) debe tener un máximo de 100 caracteres.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo Subtítulo (es) debe tener un máximo de 100 caracteres.")]
        [Column(Name = "subtitle_es")]
        public string subtitle_es { get; set; }

        [Column(Name = "description_es")]
        public string description_es { get; set; }

        /// <summary>
        /// year is a non-nullable int with no validation attribute, so it is 0 when it is not
        /// bound.
        /// </summary>
        [Column(Name = "year")]
        public int year { get; set; }

        /// <summary>
        /// order is stored as a string and is Required, so blank or whitespace-only input fails,
        /// while any non-blank text passes whether it is numeric or not.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El campo Año es obligatorio.")]
        [Column(Name = "order")]
        public string order { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo Subtítulo (es) debe tener un máximo de 100 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo Subtítulo (es) debe tener un máximo de 100 caracteres.")]
        [Column(Name = "subtitle_en")]
        public string subtitle_en { get; set; }

        [Column(Name = "description_en")]
        public string description_en { get; set; }

        /// <summary>
        /// image is optional and capped at 100 characters; null passes.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessage = "El campo image debe tener un máximo de 100 caracteres.")]
        [Column(Name = "image")]
        public string image { get; set; }

        #endregion
    }
}
