/*
 * Applies a tapped month or list item to a shared CatchStatsHighlights object, which each method
 * changes in place. A false result means the highlights were left untouched. A month selection
 * toggles: passing no month, or the month already highlighted, clears it. A month is refused when
 * the overview has no counts for it or DisabledMonths flags it. Item selection is keyed by item Id
 * per dimension; the set variant ignores a re-select, while the toggle variant clears it.
 */
using RenvaRex.Core.Models.CatchStats;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;
public interface ICatchStatsHighlightViewModelComponent
{
    public bool SetMonthHighlighted(CatchStatsHighlights highlights, CatchStatsOverview overviewData, int? month);
    public bool SetHighlightForDimension(CatchStatsHighlights highlights, Data.ICatchStatsListItem item, CatchStatsDimension dimension);
    public bool ToogleHighlightForDimension(CatchStatsHighlights highlights, Data.ICatchStatsListItem item, CatchStatsDimension dimension);
    public Highlight HighlightPerDimention(CatchStatsHighlights highlights, CatchStatsDimension dimension);
}

public class CatchStatsHighlightViewModelComponent : ICatchStatsHighlightViewModelComponent
{
    public bool SetMonthHighlighted(CatchStatsHighlights highlights, CatchStatsOverview overviewData, int? month)
    {
        if(!month.HasValue && highlights.Month == null)
        {
            return false;
        }

        // Acts as a toggle: with Month 3 highlighted, passing 3 clears it and returns true, and
        // passing null does the same.
        if(!month.HasValue || month == highlights.Month)
        {
            highlights.ClearHighlightedMonth();
        }
        else
        {
            if(IsMonthDisabled(highlights, overviewData, month.Value))
            {
                return false;
            }
            highlights.SetSelectedMonth(month.Value);
        }

        return true;
    }

    /// <summary>
    /// A month is disabled when there is no overview, when its TopDataSource counts sum to zero or
    /// less, or when DisabledMonths flags it. DisabledMonths is read zero-based, so month 1 is
    /// index 0; an index past the end yields false, which leaves the month enabled.
    /// </summary>
    private bool IsMonthDisabled(CatchStatsHighlights highlights, CatchStatsOverview overviewData, int month)
    {
        if (overviewData == null || overviewData.TopDataSource.Where(c => c.Month == month).Sum(c => c.Count) <= 0)
        {
            return true;
        }

        return highlights.DisabledMonths.ElementAtOrDefault(month - 1);

    }

    public bool SetHighlightForDimension(CatchStatsHighlights highlights, Data.ICatchStatsListItem item, CatchStatsDimension dimension)
    {
        // Selecting the Id that is already selected counts as no change rather than clearing it,
        // unlike ToogleHighlightForDimension.
        if (item.IsDisabledFromSource 
            || highlights.SelectionPerDimension(dimension)?.Id == item.Id)
        {
            return false;
        }
        highlights.SetSelection(item.Id, item.Name, item.MonthCounts, item.HighlightMonthCounts, dimension);
        return true;
    }
    public bool ToogleHighlightForDimension(CatchStatsHighlights highlights, Data.ICatchStatsListItem item, CatchStatsDimension dimension)
    {
        if (item.IsDisabledFromSource)
        {
            return false;
        }

        if (highlights.SelectionPerDimension(dimension)?.Id == item.Id)
        {
            highlights.ClearHighlight(dimension);
        }
        else
        {
            highlights.SetSelection(item.Id, item.Name, item.MonthCounts, item.HighlightMonthCounts, dimension);
        }

        return true;
    }
    public Highlight HighlightPerDimention(CatchStatsHighlights highlights, CatchStatsDimension dimension) => highlights.SelectionPerDimension(dimension);
}
