/*
 * Contract for items that expose an id and an image string.
 */
namespace BackendPortal.Models.Interfaces
{
    public interface IImagen
    {
        string imagen { get; set; }
        int id { get; set; }
    }
}
