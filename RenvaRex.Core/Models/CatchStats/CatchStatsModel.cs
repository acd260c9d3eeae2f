using System.Collections.Generic;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Catch statistics for one entry of a dimension: its total, the part matching the current
    /// highlights, and the per-month counts (index 0 is January).
    /// </summary>
    public class CatchStatsModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsUnknown { get; set; }
        public int? Total { get; set; }
        public int? HighlightCount { get; set; }
        public List<int> MonthCounts { get; set; }
        public List<int> HighlightMonthCounts { get; set; }
    }
}
