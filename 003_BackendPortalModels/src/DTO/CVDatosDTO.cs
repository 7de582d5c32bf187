namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Applicant data as the CV screens and the PDF export use it; every member comes from CVDatos.
    /// </summary>
    public class CVDatosDTO : CVDatos
    {
    }
}
