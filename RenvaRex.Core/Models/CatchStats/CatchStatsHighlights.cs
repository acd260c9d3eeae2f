using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// The highlighted entry of each dimension and the highlighted month (1-based). Months in which
    /// a highlighted entry has no catches are disabled.
    /// </summary>
    public class CatchStatsHighlights
    {
        public Highlight Species { get; set; }
        public Highlight Technique { get; set; }
        public Highlight Gear { get; set; }
        public Highlight Water { get; set; }
        public int? Month { get; set; }

        /// <summary>
        /// Twelve flags, index 0 for January. A month is disabled when any highlighted entry has no
        /// catches in it; with no entry highlighted none is.
        /// </summary>
        public IReadOnlyList<bool> DisabledMonths
        {
            get
            {
                var selections = new[] { Species, Technique, Gear, Water }.Where(h => h != null).ToList();
                return Enumerable.Range(0, 12)
                    .Select(i => selections.Any(h => (h.HighlightMonthCounts ?? h.MonthCounts)?.ElementAtOrDefault(i) <= 0))
                    .ToList();
            }
        }

        public Highlight SelectionPerDimension(CatchStatsDimension dimension) => dimension switch
        {
            CatchStatsDimension.Species => Species,
            CatchStatsDimension.Method => Technique,
            CatchStatsDimension.Gear => Gear,
            CatchStatsDimension.Waters => Water,
            _ => null
        };

        public void SetSelection(string id, AttributedText name, List<int> monthCounts, List<int> highlightMonthCounts, CatchStatsDimension dimension)
        {
            SetSelectionPerDimension(dimension, new Highlight
            {
                Id = id,
                Name = name,
                MonthCounts = monthCounts,
                HighlightMonthCounts = highlightMonthCounts
            });
        }

        public void ClearHighlight(CatchStatsDimension dimension) => SetSelectionPerDimension(dimension, null);

        public void SetSelectedMonth(int month) => Month = month;

        public void ClearHighlightedMonth() => Month = null;

        /// <summary>
        /// True when a month is highlighted or the dimension has a highlighted entry.
        /// </summary>
        public bool IsAppliedToDimensionOrMonth(CatchStatsDimension dimension) =>
            Month.HasValue || SelectionPerDimension(dimension) != null;

        private void SetSelectionPerDimension(CatchStatsDimension dimension, Highlight highlight)
        {
            switch (dimension)
            {
                case CatchStatsDimension.Species:
                    Species = highlight;
                    break;
                case CatchStatsDimension.Method:
                    Technique = highlight;
                    break;
                case CatchStatsDimension.Gear:
                    Gear = highlight;
                    break;
                case CatchStatsDimension.Waters:
                    Water = highlight;
                    break;
            }
        }
    }
}
