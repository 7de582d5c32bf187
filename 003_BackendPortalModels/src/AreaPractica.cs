/*
 * Maps rows of the profesionals_practicearea table through LINQ to SQL attributes, and carries
 * DataAnnotations rules that MVC validation applies when a form binds to it. Only the Spanish name
 * and the Spanish description are required. The other language columns, the slug and the flags are
 * optional.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BackendPortal.Models
{
    [Table(Name = "profesionals_practicearea")]
    public class AreaPractica
    {
        /// <summary>
        /// Nullable, so an instance can be built and bound with no id value; parent_id is nullable
        /// in the same way.
        /// </summary>
        [Column(Name = "id")]
        public int? id { get; set; }

        [Column(Name = "parent_id")]
        public int? parent_id { get; set; }


        [Column(Name = "name")]
        public string name { get; set; }

        [Column(Name = "description")]
        public string description { get; set; }

        /// <summary>
        /// StringLength passes null, so an empty English name is accepted; only a name longer than
        /// 254 characters fails.
        /// </summary>
        [StringLength(254, ErrorMessage = "La columna Nombre (en) no debe tener más de 254 caracteres.")]
        [Column(Name = "name_en")]
        public string name_en { get; set; }

        /// <summary>
        /// AllowHtml lets MVC request validation accept markup posted for this property instead of
        /// rejecting the request.
        /// </summary>
        [Column(Name = "Header_en")]
        [AllowHtmlAttribute]
        public string Header_en { get; set; }

        [Column(Name = "description_en")]
        [AllowHtmlAttribute]
        public string description_en { get; set; }

        [Required(ErrorMessage = "El campo Nombre (es) es obligatorio.")]
        [StringLength(254, ErrorMessage = "La columna Nombre (es) no debe tener más de 254 caracteres.")]
        [Column(Name = "name_es")]
        public string name_es { get; set; }

        [Column(Name = "Header_es")]
        [AllowHtmlAttribute]
        public string Header_es { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only input by default.
        /// </summary>
        [Required(ErrorMessage = "El campo Descripción (es) es obligatorio.")]
        [AllowHtmlAttribute]
        [Column(Name = "description_es")]
        public string description_es { get; set; }

        [Column(Name = "name_pt")]
        public string name_pt { get; set; }

        [Column(Name = "description_pt")]
        public string description_pt { get; set; }

        [Column(Name = "slug")]
        public string slug { get; set; }


        [Column(Name="Activo")]
        public bool Activo { get; set; }

        [Column(Name = "premio_es")]
        [AllowHtmlAttribute]
        public string premio_es { get; set; }

        [Column(Name = "premio_en")]
        [AllowHtmlAttribute]
        public string premio_en { get; set; }
    }
}
