/*
 * Inherits Id, order, year, areas and visibility from RankingBasicDTO and adds the bilingual
 * titles, descriptions, slug, audit fields and image. The validation attributes are checked when
 * the form is bound. AllowHtml lets the descriptions carry markup without request validation
 * rejecting the post.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Form model for creating and editing a ranking; the bilingual titles are required and capped
    /// at 100 characters, while the base class carries the columns shared with the grid row.
    /// </summary>
    public class RankingAltaDTO : RankingBasicDTO
    {
        /// <summary>
        /// MaxLength counts characters, so a 101-character title fails validation with this
        /// message.
        /// </summary>
        [Column(Name = "Title_Es")]
        [Required(ErrorMessage = "El Titulo En Español Es Obligatorio")]
        [MaxLength(100, ErrorMessage = "El Titulo En Español Puede Tener Hasta 100 Caracteres")]
        public string Title_Es { get; set; }

        [Column(Name = "Title_En")]
        [Required(ErrorMessage = "El Titulo En Ingles Es Obligatorio")]
        [MaxLength(100, ErrorMessage = "El Titulo En Ingles Puede Tener Hasta 100 Caracteres")]
        public string Title_En { get; set; }

        [Column(Name = "Description_Es")]
        [AllowHtml]
        public string Description_Es { get; set; }

        [AllowHtml]
        [Column(Name = "Description_En")]
        public string Description_En { get; set; }

        [Column(Name = "Slug")]
        public string Slug { get; set; }

        /// <summary>
        /// The audit user and date fields have no Column attribute, so LINQ to SQL mapping does not
        /// read or write them through this class.
        /// </summary>
        public string UserUp { get; set; }

        public string UserEdition { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so it holds DateTime.MinValue until it is set.
        /// </summary>
        public DateTime DateUp { get; set; }

        public DateTime DateEdition { get; set; }

        /// <summary>
        /// The posted image file; Image below holds a name of up to 100 characters.
        /// </summary>
        public HttpPostedFileBase ImageUpload { get; set; }

        [MaxLength(100, ErrorMessage = "El Nombre De La Imagen No Puede Tener Mas De 100 Caracteres.")]
        [Column(Name = "Image")]
        public string Image { get; set; }

        /// <summary>
        /// A non-nullable bool, so it stays false when the form sends no value.
        /// </summary>
        [Column(Name = "Diversidad")]
        public bool Diversidad { get; set; }
    }
}
