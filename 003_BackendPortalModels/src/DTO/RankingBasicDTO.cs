/*
 * Maps a row of the website_ranking table for LINQ to SQL. RankingAltaDTO builds on it with the
 * form fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    ///     Used To Insert Or Update Into Database
    /// </summary>
    [Serializable]
    [Table(Name = "website_ranking")]
    public class RankingBasicDTO
    {
        [Column(Name = "Id")]
        public int Id { get; set; }

        /// <summary>
        /// Range allows 0 through int.MaxValue, so an order of 0 passes and -1 fails.
        /// </summary>
        [Column(Name = "Order")]
        [Required(ErrorMessage = "El Orden Es Obligatorio")]
        [Range(0, int.MaxValue, ErrorMessage = "El campo Orden debe ser positivo.")]
        public int Order { get; set; }

        [Column(Name = "Title")]
        public string Title { get; set; }

        /// <summary>
        /// Uses the same range as Order: a year of 0 passes and a negative year fails.
        /// </summary>
        [Column(Name = "Year")]
        [Required(ErrorMessage = "El Año Es Obligatorio")]
        [Range(0, int.MaxValue, ErrorMessage = "El campo Año debe ser positivo.")]
        public int Year { get; set; }

        [Column(Name = "Areas")]
        public string Areas { get; set; }

        /// <summary>
        /// Stored as an int rather than a bool.
        /// </summary>
        [Column(Name = "Visible")]
        public int Visible { get; set; }
    }
}
