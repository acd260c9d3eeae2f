namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Catch statistics for one fish species.
    /// </summary>
    public class FishSpeciesCatchStatsModel : CatchStatsModel
    {
    }
}
