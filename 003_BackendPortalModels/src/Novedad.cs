/*
 * Maps a row of publications_novedad, adding fields from Audit and implementing IImagen. Excel
 * attributes give an Order to eleven properties, from kind_id at 1 to ImagenPosY at 13; orders 4
 * and 7 are not used in this class. Validation requires kind_id and both titles, and caps the
 * titles at 250 characters and imagen at 100. AllowHtml lets the detail and header texts carry
 * markup.
 */
using BackendPortal.Models.CustomAttributes;
using BackendPortal.Models.Interfaces;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    [Table(Name = "publications_novedad")]
    public class Novedad : Audit , IImagen
    {
        [Column(Name = "id")]
        public int id { get; set; }        

        [Excel(Order = 6)]
        [Column(Name = "featured")]
        public int featured { get; set; }

        [Column(Name = "tordevik_news")]
        public int tordevik_news { get; set; }

        


        [Column(Name = "news_section")]
        public int news_section { get; set; }

        [Excel(Order = 1)]
        [Required(ErrorMessage = "El campo Tipo es obligatorio.")]
        [Column(Name = "kind_id")]
        public int kind_id { get; set; }

        /// <summary>
        /// date is stored as a string, so this model checks no date format or range.
        /// </summary>
        [Excel(Order = 5)]
        [Column(Name = "date")]
        public string date { get; set; }

        [Excel(Order = 2)]
        [Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [StringLength(250, ErrorMessage = "El campo Título (es) no debe tener más de 250 caracteres.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        [Excel(Order = 10)]
        [AllowHtml]
        [Column(Name = "detail_es")]
        public string detail_es { get; set; }
        
        [Excel(Order = 3)]
        [Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [StringLength(250, ErrorMessage = "El campo Título (en) no debe tener más de 250 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        [Excel(Order = 11)]
        [AllowHtml]
        [Column(Name = "detail_en")]
        public string detail_en { get; set; }

        [Excel(Order = 8)]
        [AllowHtml]
        [Column(Name = "header_es")]
        public string header_es { get; set; }

        [Excel(Order = 9)]
        [AllowHtml]
        [Column(Name = "header_en")]
        public string header_en { get; set; }

        [Excel(Order = 12)]
        [StringLength(100, ErrorMessage = "El campo Imágen no debe tener más de 100 caracteres.")]
        [Column(Name = "imagen")]
        public string imagen { get; set; }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        [Column(Name = "Visible")]
        public bool Visible { get; set; }

        /// <summary>
        /// ImagenPosY is a string column too, so no numeric range is checked here.
        /// </summary>
        [Excel(Order = 13)]
        [Column(Name = "ImagenPosY")]
        public string ImagenPosY { get; set; }
    }
}
