namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// The filters of a catch stats query together with the entries highlighted in it. Highlights
    /// start empty, so a query built with filters only highlights nothing.
    /// </summary>
    public class CatchStatsFilterHighlight
    {
        public CatchStatsFilter Filters { get; set; }

        public CatchStatsHighlights Highlights { get; set; } = new CatchStatsHighlights();
    }
}
