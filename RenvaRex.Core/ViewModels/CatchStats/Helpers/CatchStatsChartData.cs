using System.Globalization;
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;

/// <summary>
/// What the month chart draws: the overview, the months that cannot be picked, the highlighted
/// entry and month, and whether months can be tapped.
/// </summary>
public class CatchStatsChartData
{
    public CatchStatsChartData(
        CatchStatsOverview overview,
        IReadOnlyList<bool> disabledMonths = null,
        Highlight highlightedDimension = null,
        int? highlightedMonth = null,
        bool isMonthSelectionEnabled = false)
    {
        Overview = overview;
        DisabledMonths = disabledMonths;
        HighlightedDimension = highlightedDimension;
        HighlightedMonth = highlightedMonth;
        IsMonthSelectionEnabled = isMonthSelectionEnabled;
    }

    public CatchStatsOverview Overview { get; }
    public IReadOnlyList<bool> DisabledMonths { get; }
    public Highlight HighlightedDimension { get; }
    public int? HighlightedMonth { get; }
    public bool IsMonthSelectionEnabled { get; }
    public bool CompactView { get; set; }

    /// <summary>
    /// The name of a 1-based month, for example 3 gives "March".
    /// </summary>
    public static string FormatDate(int month)
        => CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
}
