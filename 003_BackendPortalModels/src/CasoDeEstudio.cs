/*
 * Carries LINQ to SQL column names for a case study but has no Table attribute, so it is not
 * declared as a mapped table. It holds Spanish and English text for the title, header,
 * introduction, challenge, solution and result, most of it required and allowed to contain HTML.
 * Three HttpPostedFileBase properties without Column attributes receive an uploaded picture and
 * per-language attachments during model binding, while Picture, File_es and File_en are the string
 * columns.
 */
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web.Security;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    public class CasoDeEstudio
    {
        /// <summary>
        /// The property name differs from its column: IdCaso maps to "id". It is nullable, so it
        /// can be left unset.
        /// </summary>
        [Column(Name = "id")]
        public int? IdCaso { get; set; }

        [Required(ErrorMessage = "El campo Fecha Publicación es obligatorio.")]
        [Column(Name = "Pub_date")]
        public string Pub_date { get; set; }

        /// <summary>
        /// Held as one unvalidated string, unlike the int ids of AreaPractica.
        /// </summary>
        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        [Required(ErrorMessage = "El campo Autores es obligatorio.")]
        [Column(Name = "Autores")]
        public string Autores { get; set; }

        /// <summary>
        /// Optional; only a value longer than 255 characters fails.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Título URL no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_url")]
        public string Title_url { get; set; }

        /// <summary>
        /// Both titles are required and capped, so a 256-character title fails StringLength.
        /// </summary>
        [Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_es")]
        public string Title_es { get; set; }

        [Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_en")]
        public string Title_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Header_es")]
        public string Header_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Header_en")]
        public string Header_en { get; set; }

        /// <summary>
        /// Required and AllowHtml combine: markup is accepted, and "&lt;p&gt;&lt;/p&gt;" counts as
        /// present, but empty or whitespace-only content fails.
        /// </summary>
        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Contenido (es) es obligatorio.")]
        [Column(Name = "Content_es")]
        public string Content_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Contenido (en) es obligatorio.")]
        [Column(Name = "Content_en")]
        public string Content_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Introduction_es")]
        public string Introduction_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Introduction_en")]
        public string Introduction_en { get; set; }

        /// <summary>
        /// Challenge, solution and result each need a title and content in both languages, twelve
        /// required fields in all.
        /// </summary>
        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Problema Titulo (es) es obligatorio.")]
        [Column(Name = "Challenge_Title_es")]
        public string Challenge_Title_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Problema Titulo (en) es obligatorio.")]
        [Column(Name = "Challenge_Title_en")]
        public string Challenge_Title_en { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Problema Contenido (es) es obligatorio.")]
        [Column(Name = "Challenge_Content_es")]
        public string Challenge_Content_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Problema Contenido (en) es obligatorio.")]
        [Column(Name = "Challenge_Content_en")]
        public string Challenge_Content_en { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Solucion Titulo (es) es obligatorio.")]
        [Column(Name = "Solution_Title_es")]
        public string Solution_Title_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Solucion Titulo (en) es obligatorio.")]
        [Column(Name = "Solution_Title_en")]
        public string Solution_Title_en { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Solución Contenido (es) es obligatorio.")]
        [Column(Name = "Solution_Content_es")]
        public string Solution_Content_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Solución Contenido (en) es obligatorio.")]
        [Column(Name = "Solution_Content_en")]
        public string Solution_Content_en { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Resultado Titulo (es) es obligatorio.")]
        [Column(Name = "Result_Title_es")]
        public string Result_Title_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Resultado Titulo (en) es obligatorio.")]
        [Column(Name = "Result_Title_en")]
        public string Result_Title_en { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Resultado contenido (es) es obligatorio.")]
        [Column(Name = "Result_Content_es")]
        public string Result_Content_es { get; set; }

        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Resultado contenido (en) es obligatorio.")]
        [Column(Name = "Result_Content_en")]
        public string Result_Content_en { get; set; }

        /// <summary>
        /// No attribute checks the slug; it is stored as given.
        /// </summary>
        [Column(Name = "Slug")]
        public string Slug { get; set; }

        [StringLength(254, ErrorMessage = "El campo Meta Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Meta_Title_es")]
        public string Meta_Title_es { get; set; }

        [StringLength(254, ErrorMessage = "El campo Meta Título (en) no debe tener más de 255 caracteres.")]
        [Column(Name = "Meta_Title_en")]
        public string Meta_Title_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Meta_description_es")]
        public string Meta_description_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Meta_description_en")]
        public string Meta_description_en { get; set; }

        /// <summary>
        /// Picture and Picture_description are optional strings with no length limit here, unlike
        /// in Articulo.
        /// </summary>
        [Column(Name = "Picture")]
        public string Picture { get; set; }

        [Column(Name = "Picture_description")]
        public string Picture_description { get; set; }

        /// <summary>
        /// ImagenPosY is kept as text, as in Articulo.
        /// </summary>
        [Column(Name = "ImagenPosY")]
        public string ImagenPosY { get; set; }

        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        /// <summary>
        /// Has no Column attribute, so LINQ to SQL does not map it; MVC binds it from a posted file
        /// field named PictureUpload.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }

        /// <summary>
        /// The stored attachment name may be null; only a name over 100 characters fails.
        /// </summary>
        [StringLength(100, ErrorMessage = "El campo adjunto no debe tener más de 100 caracteres.")]
        [Column(Name = "NombreAdjunto_es")]
        public string File_es { get; set; }

        [StringLength(100, ErrorMessage = "El campo adjunto no debe tener más de 100 caracteres.")]
        [Column(Name = "NombreAdjunto_en")]
        public string File_en { get; set; }

        /// <summary>
        /// Spanish and English attachments arrive as separate uploads, each paired by language with
        /// the File_es or File_en column.
        /// </summary>
        public HttpPostedFileBase FileUpload_es { get; set; }

        public HttpPostedFileBase FileUpload_en { get; set; }

        /// <summary>
        /// Destacado maps to the "featured" column; both ints default to 0 when not posted.
        /// </summary>
        [Column(Name = "featured")]
        public int Destacado { get; set; }

        /// <summary>
        /// Priorizar, like Destacado, is a plain int with no range check, so any integer value is
        /// stored.
        /// </summary>
        [Column(Name = "Priorizar")]
        public int Priorizar { get; set; }

        /// <summary>
        /// The form ids are unvalidated strings, one per language.
        /// </summary>
        [Column(Name = "FormID_es")]
        public string FormID_es { get; set; }

        [Column(Name = "FormID_en")]
        public string FormID_en { get; set; }
    }
}
