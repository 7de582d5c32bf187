using System;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel.DataAnnotations;
using BackendPortal.Models.CustomAttributes;

namespace BackendPortal.Models
{
    /// <summary>
    /// NEwsletter.
    /// </summary>
    [Table(Name = "publications_marvalnews")]
    public class TordevikNews : Audit
    {
        /// <summary>
        /// Obtiene o establece Identificador.
        /// </summary>
        [Column(Name = "id")]
        public int id { get; set; }

        /// <summary>
        /// Obtiene o establece Link.
        /// </summary>
        [Column(Name = "link")]
        public string link { get; set; }

        /// <summary>
        /// Obtiene o establece Fecha.
        /// </summary>
        [Column(Name = "date")]
        public string date { get; set; }

        /// <summary>
        /// Obtiene o establece Título.
        /// </summary>
        [Column(Name = "title")]
        public string title { get; set; }

        /// <summary>
        /// Obtiene o establece Link en Español.
        /// </summary>
        [StringLength(255, ErrorMessage = "El campo Link (es) debe tener un máximo de 255 caracteres.")]
        [Required(ErrorMessage = "El campo Link (es), es obligatorio.")]
        [Column(Name = "link_es")]
        public string link_es { get; set; }

        /// <summary>
        /// Obtiene o establece Link en Inglés.
        /// </summary>
        [Required(ErrorMessage = "El campo Link (en), es obligatorio.")]
        [StringLength(255, ErrorMessage = "El campo Link (en) debe tener un máximo de 255 caracteres.")]
        [Column(Name = "link_en")]
        public string link_en { get; set; }

        /// <summary>
        /// Obtiene o establece Link en Portugues.
        /// </summary>
        [Column(Name = "link_pt")]
        public string link_pt { get; set; }

        /// <summary>
        /// Obtiene o establece Título en Español.
        /// </summary>
        [StringLength(50, ErrorMessage = "El campo Título (es) debe tener un máximo de 50 caracteres.")]
        [Required(ErrorMessage = "El campo Título (es), es obligatorio.")]
        [Column(Name = "title_es")]
        public string title_es { get; set; }

        /// <summary>
        /// Obtiene o establece Título en Inglés.
        /// </summary>
        [StringLength(50, ErrorMessage = "El campo Título (en) debe tener un máximo de 50 caracteres.")]
        [Column(Name = "title_en")]
        public string title_en { get; set; }

        /// <summary>
        /// Obtiene o establece Título en Portugués.
        /// </summary>
        [Column(Name = "title_pt")]
        public string title_pt { get; set; }

        /// <summary>
        /// Obtiene o establece Número.
        /// </summary>
        [Required(ErrorMessage = "El campo Número, es obligatorio.")]
        [Range(1, int.MaxValue , ErrorMessage = "Ingrese un valor mayor a 0")]
        [Column(Name = "nro")]
        public int nro { get; set; }

        /// <summary>
        /// Obtiene o establece Activo.
        /// </summary>
        [Column(Name = "Activo")]
        public bool Activo { get; set; }

        /// <summary>
        /// Obtiene o establece Habilitado.
        /// </summary>
        [Column(Name = "Habilitado")]
        public bool Habilitado { get; set; }
    }
}
