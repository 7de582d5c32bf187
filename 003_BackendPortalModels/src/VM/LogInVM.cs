namespace BackendPortal.Models.VM
{
    /// <summary>
    /// Model of the login page.
    /// </summary>
    public class LogInVM
    {
        public string titulo { get; set; }
    }
}
