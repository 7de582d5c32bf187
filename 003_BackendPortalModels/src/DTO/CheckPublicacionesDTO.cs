using System;
using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Publication left without an active author, listed in the warning e-mail.
    /// </summary>
    public class CheckPublicacionesDTO
    {
        [Column(Name = "Title")]
        public string Title { get; set; }

        [Column(Name = "Date")]
        public DateTime Date { get; set; }
    }
}
