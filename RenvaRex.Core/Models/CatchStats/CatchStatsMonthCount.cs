namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Catches counted in one month (1-based) of the overview.
    /// </summary>
    public class CatchStatsMonthCount
    {
        public int Month { get; set; }
        public int Count { get; set; }
    }
}
