using System.Data.Linq.Mapping;

namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Read-only row for the newsletters grid.
    /// </summary>
    public class NewsletterGrillaDTO
    {
        [Column(Name = "Id")]
        public int Id { get; set; }

        [Column(Name = "Title")]
        public string Title { get; set; }

        /// <summary>
        /// Area name, not its id.
        /// </summary>
        [Column(Name = "Area")]
        public string Area { get; set; }

        [Column(Name = "Date")]
        public string Date { get; set; }

        [Column(Name = "Image")]
        public string Image { get; set; }

        /// <summary>
        /// Current state, sent back to SetVisible.
        /// </summary>
        [Column(Name = "Visible")]
        public int Visible { get; set; }
    }
}
