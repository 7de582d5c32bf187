namespace BackendPortal.Models.Q
{
    /// <summary>
    /// Filter of the awards grid and export: the same four filters as QRanking.
    /// </summary>
    public class QPremio : QRanking
    {
    }
}
