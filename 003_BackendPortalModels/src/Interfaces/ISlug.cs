/*
 * Contract for items that expose a slug together with a Spanish title.
 */
namespace BackendPortal.Models.Interfaces
{
    public interface ISlug
    {
        string slug { get; set; }
        string title_es { get; set; }
    }
}
