using System.Collections.Generic;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// The entry highlighted in one dimension, with the month counts it was picked with.
    /// </summary>
    public class Highlight
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<int> MonthCounts { get; set; }
        public List<int> HighlightMonthCounts { get; set; }
    }
}
