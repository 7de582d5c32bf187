/*
 * Maps the home page meta title and meta description columns, in Spanish and English, of
 * website_sitemisc. id and Activo come from Varios.
 */
using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models
{
    [Table(Name = "website_sitemisc")]
    [Serializable]
    public class TextosMeta : Varios
    {
        #region Columnas BD

        //HOME
        [System.ComponentModel.DataAnnotations.StringLength(250, ErrorMessage = "El campo Meta Title (ES) Home debe tener un máximo de 250 caracteres")]
        [Column(Name = "meta_title_es_home")]
        public string meta_title_es_home { get; set; }

        /// <summary>
        /// Both meta titles are capped at 250 characters, while the descriptions have no length
        /// rule, so text of any length passes validation.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(250, ErrorMessage = "El campo Meta Title (EN) Home debe tener un máximo de 250 caracteres")]
        [Column(Name = "meta_title_en_home")]
        public string meta_title_en_home { get; set; }

        [Column(Name = "meta_description_es_home")]
        public string meta_description_es_home { get; set; }

        [Column(Name = "meta_description_en_home")]
        public string meta_description_en_home { get; set; }

        #endregion

    }
}
