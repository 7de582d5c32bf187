namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Grid row for awards; same columns as the ranking grid row.
    /// </summary>
    public class PremioGrillaDTO : RankingBasicDTO
    {
    }
}
