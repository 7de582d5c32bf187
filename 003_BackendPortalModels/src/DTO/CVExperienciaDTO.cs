namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Work experience row of a CV; every member comes from CVExperiencia.
    /// </summary>
    public class CVExperienciaDTO : CVExperiencia
    {
    }
}
