/*
 * Maps the video value and four HTML text blocks of the website_sitemisc table through LINQ to
 * SQL, with id and Activo inherited from Varios. AllowHtml lets model binding accept markup in
 * each of the four text properties.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Table(Name = "website_sitemisc")]
    [Serializable]
    public class Oportunidades : Varios
    {
        #region Columnas BD

        /// <summary>
        /// StringLength lets null pass, so only a non-null value longer than 255 characters fails
        /// validation.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(255, ErrorMessage = "El campo video debe tener un máximo de 255 caracteres.")]
        [Column(Name = "video")]
        public string video { get; set; }

        // Es el html del panel "Nuevas Oportunidades"
        [System.Web.Mvc.AllowHtml]
        [Column(Name = "work_at_tordevik_text_es")]
        public string panel_oportunidades_es { get; set; }

        [System.Web.Mvc.AllowHtml]
        [Column(Name = "work_at_tordevik_text_en")]
        public string panel_oportunidades_en { get; set; }

        [System.Web.Mvc.AllowHtml]
        [Column(Name = "jovenes_es")]
        public string jovenes_es { get; set; }

        [System.Web.Mvc.AllowHtml]
        [Column(Name = "jovenes_en")]
        public string jovenes_en { get; set; }

        #endregion

    }
}
