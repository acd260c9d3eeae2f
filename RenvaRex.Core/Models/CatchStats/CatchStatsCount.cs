namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Number of posts matching the current filters and highlights.
    /// </summary>
    public class CatchStatsCount
    {
    }
}
