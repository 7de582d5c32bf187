namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Interview row of a CV; every member comes from CVEntrevista.
    /// </summary>
    public class CVEntrevistaDTO : CVEntrevista
    {
    }
}
