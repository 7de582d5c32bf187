namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Mail to send: subject and body.
    /// </summary>
    public class QEmail
    {
        public string Subject { get; set; }
        public string Contenido { get; set; }
    }
}
