/*
 * Operations that change or read catch statistics highlights: toggling or setting a highlight for
 * one list item in a dimension, marking a month from overview data, and reading the highlight held
 * for a dimension.
 */
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.ViewModels.CatchStats.Data;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;

public interface ICatchStatsHighlightViewModelComponent
{
    bool ToogleHighlightForDimension(
        CatchStatsHighlights highlights,
        ICatchStatsListItem item,
        CatchStatsDimension dimension);

    bool SetHighlightForDimension(
        CatchStatsHighlights highlights,
        ICatchStatsListItem item,
        CatchStatsDimension dimension);

    bool SetMonthHighlighted(
        CatchStatsHighlights highlights,
        CatchStatsOverview overviewData,
        int? month);

    Highlight HighlightPerDimention(
        CatchStatsHighlights highlights,
        CatchStatsDimension dimension);
}
