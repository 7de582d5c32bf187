namespace BackendPortal.Models.DTO
{
    /// <summary>
    /// Form model for an award. Awards are handled exactly like rankings (same members, same
    /// controller shape), so it reuses RankingAltaDTO unchanged.
    /// </summary>
    public class PremioAltaDTO : RankingAltaDTO
    {
    }
}
