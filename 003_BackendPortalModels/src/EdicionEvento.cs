/*
 * Holds one edition of an event both as a row mapped column by column and as the model an MVC edit
 * form binds to and validates. Properties with a Column attribute go to and from the table. The
 * HttpPostedFileBase properties, TxtEvento and NuevoEvento carry only form input. The
 * data-annotation attributes run during model binding. A missing title, content, author list,
 * date, time or edition name, or an over-long title, leaves the model state invalid. Fields marked
 * AllowHtml take markup that request validation would reject on the other string fields.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Web.Script.Serialization;
using System.Web;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    /// <summary>
    /// Entidad EdicionEvento que representa la tabla edicionEventos de nuestra BD
    /// </summary>
    public class EdicionEvento
    {
        /// <summary>
        /// Nullable, so a form posted without an event id binds to null instead of failing. The
        /// property maps to column Evento_id, not to a column named after itself.
        /// </summary>
        [Column(Name = "Evento_id")]
        public int? IdEvento { get; set; }

        /// <summary>
        /// Nullable for the same reason: a form without an edition id leaves this null.
        /// </summary>
        [Column(Name = "EdicionEvento_id")]
        public int? IdEdicionEvento { get; set; }

        [Column(Name = "AreasPracticas")]
        public string AreasPracticas { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text, so an edition needs at least one
        /// non-blank character of authors.
        /// </summary>
        [Required(ErrorMessage = "El campo Autores es obligatorio.")]
        [Column(Name = "Autores")]
        public string Autores { get; set; }

        [Column(Name = "Speakers")]
        public string Speakers { get; set; }

        [Column(Name = "Lugar")]
        public string Lugar { get; set; }
        /// <summary>
        /// Uploaded images from a multipart form. They have no Column attribute, so they are never
        /// read from or written to the table, unlike the file-name strings Picture and
        /// PictureFooter.
        /// </summary>
        public HttpPostedFileBase PictureUpload { get; set; }
        public HttpPostedFileBase ImgFooter { get; set; }

        /// <summary>
        /// Uploaded calendar files, one per language, kept apart from StrCalendario and
        /// StrCalendarioEn, which are the mapped columns.
        /// </summary>
        public HttpPostedFileBase FCalendario { get; set; }
        public HttpPostedFileBase FCalendario_en { get; set; }

        [Column(Name = "ArchivoCalendario")]
        public string StrCalendario { get; set; }  //es el archivo que se descarga (guardado en carpeta adjuntos)

        [Column(Name = "ArchivoCalendario_en")]
        public string StrCalendarioEn { get; set; }  //es el archivo que se descarga (guardado en carpeta adjuntos)

        [Column(Name = "Picture")]
        public string Picture { get; set; }         //es la imagen principal, se utiliza en secciones como buscador

        [Column(Name = "PictureFooter")]
        public string PictureFooter { get; set; }         //es la imagen del footer

        [Column(Name = "PicturePrincipal_description")]
        public string Picture_description { get; set; }         //es la Alt de la imagen principal

        [Column(Name = "PictureFooter_description")]
        public string PictureFooter_description { get; set; }         //es la Alt de la imagen del footer

        /// <summary>
        /// StringLength counts characters: 255 passes and 256 fails. Null passes, since nothing
        /// marks this field Required.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Título URL no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_url")]
        public string Title_url { get; set; }

        [Column(Name = "ImagenPrincipalPosY")]
        public string ImagenPosY { get; set; }

        /// <summary>
        /// Both rules apply, each with its own message: null or blank text fails Required, and text
        /// over 255 characters fails StringLength.
        /// </summary>
        [Required(ErrorMessage = "El campo Título (es) es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_es")]
        public string Title_es { get; set; }

        [Required(ErrorMessage = "El campo Título (en) es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Title_en")]
        public string Title_en { get; set; }


        /// <summary>
        /// AllowHtml lets this property take tag-like text from a posted form without the
        /// request-validation error MVC raises for such input.
        /// </summary>
        [AllowHtmlAttribute]
        [Column(Name = "Header_es")]
        public string Header_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Header_en")]
        public string Header_en { get; set; }

        /// <summary>
        /// Markup is accepted, but Required still applies, so content made only of whitespace
        /// fails.
        /// </summary>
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
        /// The cap here is 254 characters: 254 passes and 255 fails.
        /// </summary>
        [StringLength(254, ErrorMessage = "El campo Meta Título (es) no debe tener más de 255 caracteres.")]
        [Column(Name = "Meta_title_es")]
        public string Meta_Title_es { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Meta_description_es")]
        public string Meta_description_es { get; set; }

        [StringLength(254, ErrorMessage = "El campo Meta Título (en) no debe tener más de 255 caracteres.")]
        [Column(Name = "Meta_title_en")]
        public string Meta_Title_en { get; set; }

        [AllowHtmlAttribute]
        [Column(Name = "Meta_description_en")]
        public string Meta_description_en { get; set; }

        /// <summary>
        /// The date and the time are both stored as text, so only their presence is checked here,
        /// not their format.
        /// </summary>
        [Required(ErrorMessage = "El campo Fecha es obligatorio.")]
        [Column(Name = "Fecha")]
        public string Fecha { get; set; }

        [Column(Name = "FechaHasta")]
        public string FechaHasta { get; set; }

        [Required(ErrorMessage = "El campo Hora es obligatorio.")]
        [Column(Name = "Hora")]
        public string Hora { get; set; }

        /// <summary>
        /// Form-only text with no column mapping, validated at up to 255 characters. NuevoEvento
        /// beside it is also unmapped.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Campañia no debe tener más de 255 caracteres.")]
        public string TxtEvento { get; set; }
        public bool NuevoEvento { get; set; }

        /// <summary>
        /// The property name differs from the column Confirmacion, so the Column attribute supplies
        /// the column name.
        /// </summary>
        [Column(Name = "Confirmacion")]
        public bool ConConfirmacion { get; set; }

        [Column(Name = "Link")]
        public string LinkEvento { get; set; }

        [Column(Name = "Formato")]
        public string Formato { get; set; }

        [Column(Name = "Formato_en")]
        public string Formato_en { get; set; }
        
        [Column(Name = "LinkGoogle")]
        public string LinkGoogle { get; set; }

        [Column(Name = "LinkGoogle_en")]
        public string LinkGoogleEn { get; set; }
        
        /// <summary>
        /// Required, markup allowed and capped at 250 characters, five fewer than the titles allow.
        /// </summary>
        [AllowHtmlAttribute]
        [Required(ErrorMessage = "El campo Edicion es obligatorio.")]
        [StringLength(250, ErrorMessage = "El campo Edición no debe tener más de 250 caracteres.")]
        [Column(Name = "Edicion")]
        public string TituloEdicion { get; set; }

        [Column(Name = "FijarApp")]
        public bool FijarApp { get; set; }

        [Column(Name = "Cita_es")]
        public string Cita_es { get; set; }

        [Column(Name = "Cita_en")]
        public string Cita_en { get; set; }

        [Column(Name = "CitaExtra_es")]
        public string CitaExtra_es { get; set; }

        [Column(Name = "CitaExtra_en")]
        public string CitaExtra_en { get; set; }

        [Column(Name = "UrlTeaser")]
        public string UrlTeaser { get; set; }

        [Column(Name = "ArchivoAgenda")]
        public string ArchivoAgenda { get; set; }

        [Column(Name = "FormID_es")]
        public string FormID_es { get; set; }

        [Column(Name = "FormEventoID")]
        public string FormEventoID { get; set; }

        /// <summary>
        /// Uploaded agenda file with no column. ArchivoAgenda is the mapped text column.
        /// </summary>
        public HttpPostedFileBase ArchivoAgendaPDF { get; set; }

    }
}
