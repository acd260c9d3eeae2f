using System.Collections.Generic;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Totals for the catch stats screen and the per-month counts its chart draws.
    /// </summary>
    public class CatchStatsOverview
    {
        public int DaysFished { get; set; }
        public int TotalFishCaught { get; set; }
        public int TotalUniqueByDimension { get; set; }
        public Coordinate Location { get; set; }
        public IList<CatchStatsMonthCount> TopDataSource { get; set; } = new List<CatchStatsMonthCount>();

        /// <summary>
        /// True when no fish were caught under the current filters.
        /// </summary>
        public bool IsEmpty => TotalFishCaught <= 0;
    }
}
