namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Education row of a CV; every member comes from CVEducacion.
    /// </summary>
    public class CVEducacionDTO : CVEducacion
    {
    }
}
