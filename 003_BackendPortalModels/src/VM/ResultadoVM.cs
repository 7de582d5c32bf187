namespace BackendPortal.Models.VM
{
    /// <summary>
    /// Model of the import results panel; resultados is the comma-separated message text.
    /// </summary>
    public class ResultadoVM
    {
        public string resultados { get; set; }
    }
}
