/*
 * One row of a catch statistics list: a selectable entry with an id, a display name, disabled
 * flags (one read-only, one settable), overall and highlighted totals, per-month counts, and
 * settable commands for its badge and details.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Lists.Items.Common;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

public interface ICatchStatsListItem : IId, ISelectableListItem
{
    AttributedText Name { get; }
    bool IsUnknown { get; }
    bool IsDisabledFromSource { get; }
    bool IsDisabled { get; set; }
    CatchStatsListPortion PartOf { get; set; }
    int? TotalCount { get; }
    int? HighlightCount { get; }
    List<int> MonthCounts { get; }
    List<int> HighlightMonthCounts { get; }
    IMvxCommand<IListItem>? BadgeCommand { get; set; }
    IMvxCommand<IListItem>? ShowDetailsCommand { get; set; }
}
