/*
 * Represents one landing page, both as a mapped row and as the model an MVC form binds to and
 * validates. The mapped columns hold titles, headers, content and meta data in each language, plus
 * picture details and attachment names. The HttpPostedFileBase properties carry the matching
 * uploads and have no column. Campania is a nullable id column, while TxtCampania and
 * NuevaCampania are unmapped form values.
 */
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad LandingPage que representa la tabla landinpages de nuestra BD
    /// </summary>
    public class LandingPage
    {
        /// <summary>
        /// The key maps to column "id". It is nullable, so a form without an id binds to null.
        /// </summary>
        [Column(Name = "id")]
        public int? IdLanding { get; set; }

        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        [Required(ErrorMessage = "El campo Autores es obligatorio.")]
        [Column(Name = "Autores")]
        public string Autores { get; set; }

        /// <summary>
        /// StringLength allows up to 255 characters. Null passes, since nothing requires this
        /// field.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Título URL no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_url")]
        public string Title_url { get; set; }

        [Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_es")]
        public string Title_es { get; set; }

        [Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_en")]
        public string Title_en { get; set; }

        /// <summary>
        /// AllowHtml accepts markup in a posted form that request validation would otherwise
        /// reject.
        /// </summary>
        [AllowHtmlAttribute]
        [Column(Name = "Header_es")]
        public string Header_es { get; set; }


        [AllowHtmlAttribute]
        [Column(Name = "Header_en")]
        public string Header_en { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Contenido (es) es obligatorio.")]
        [Column(Name = "Content_es")]
        public string Content_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Contenido (en) es obligatorio.")]
        [Column(Name = "Content_en")]
        public string Content_en { get; set; }


        [Column(Name = "Slug")]
        public string Slug { get; set; }


        /// <summary>
        /// The cap is 254 characters: 254 passes and 255 fails.
        /// </summary>
        [StringLength(254, ErrorMessage = "El campo Meta Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Meta_Title_es")]
        public string Meta_Title_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Meta_description_es")]
        public string Meta_description_es { get; set; }


        [StringLength(254, ErrorMessage = "El campo Meta Título (en) no debe tener más de 255 caracteres.")]
        [Column(Name = "Meta_Title_en")]
        public string Meta_Title_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Meta_description_en")]
        public string Meta_description_en { get; set; }

        [Column(Name = "Picture")]
        public string Picture { get; set; }

        [Column(Name = "Picture_description")]
        public string Picture_description { get; set; }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }


        /// <summary>
        /// The publication date is required but held as text, so its format isn't checked here.
        /// </summary>
        [Required(ErrorMessage = "El campo Fecha Publicación es obligatorio.")]
        [Column(Name = "Pub_date")]
        public string Pub_date { get; set; }


        [Column(Name = "ImagenPosY")]
        public string ImagenPosY { get; set; }

        
        /// <summary>
        /// Uploaded image with no column. Picture holds the mapped value.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }

        /// <summary>
        /// Attachment name for each language, at most 100 characters. The matching uploads,
        /// FileUpload_es and FileUpload_en, have no column.
        /// </summary>
        [StringLength(100, ErrorMessage = "El campo adjunto no debe tener más de 100 caracteres.")]
        [Column(Name = "NombreAdjunto_es")]
        public string File_es { get; set; }

        [StringLength(100, ErrorMessage = "El campo adjunto no debe tener más de 100 caracteres.")]
        [Column(Name = "NombreAdjunto_en")]
        public string File_en { get; set; }

        public HttpPostedFileBase FileUpload_es { get; set; }
        public HttpPostedFileBase FileUpload_en { get; set; }
        

        [Column(Name = "Campania_id")]
        public int? Campania { get; set; }

        /// <summary>
        /// Unmapped form text, validated at up to 255 characters.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Campañia no debe tener más de 155 caracteres.")]
        public string TxtCampania { get; set; }
        public bool NuevaCampania { get; set; }

        
        
        [Column(Name = "FijarApp")]
        public bool FijarApp { get; set; }

        /// <summary>
        /// The property Destacado maps to column "featured". It and Priorizar are plain ints, so
        /// they read 0 when unset.
        /// </summary>
        [Column(Name = "featured")]
        public int Destacado { get; set; }

        [Column(Name = "Priorizar")]
        public int Priorizar { get; set; }

        [Column(Name = "FormID_es")]
        public string FormID_es { get; set; }

        [Column(Name = "FormID_en")]
        public string FormID_en { get; set; }
    }
}
