/*
 * Copies one stats model into a list row, then keeps the row's disabled state and its place in a
 * filter list open to change.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Text;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

/// <summary>
/// One row of catch statistics built from a stats model. A row whose highlight count is zero
/// matches none of the current highlights, so it starts disabled.
/// </summary>
public class CatchStatsListItem : ICatchStatsListItem, ICatchStatsPortionListItem, IBadgedListItem, IDisabledListItem, INamedListItem, IDetailsNavigationListItem
{
    public CatchStatsListItem(CatchStatsModel model)
    {
        Id = model.Id;
        Name = (AttributedText)model.Name;
        IsUnknown = model.IsUnknown;
        TotalCount = model.Total;
        HighlightCount = model.HighlightCount;
        MonthCounts = model.MonthCounts;
        HighlightMonthCounts = model.HighlightMonthCounts;
        // IsDisabledFromSource keeps what the model said while IsDisabled stays settable, so the
        // two can differ later; for example a HighlightCount of 0 gives true and a count of 3
        // gives false.
        IsDisabledFromSource = model.HighlightCount == 0;
        IsDisabled = IsDisabledFromSource;
    }

    public string Id { get; set; }
    public AttributedText Name { get; set; }
    public string Badge { get; set; }
    public bool IsUnknown { get; }
    public bool IsDisabledFromSource { get; }
    public bool IsDisabled { get; set; }
    public bool IsSelected { get; set; }
    public bool IsSelectionEnabled { get; set; }
    public int? TotalCount { get; }
    public int? HighlightCount { get; }
    public List<int> MonthCounts { get; }
    public List<int> HighlightMonthCounts { get; }
    /// <summary>
    /// PartOf starts as AvailableItems, the enum default, until a caller sets it.
    /// </summary>
    public CatchStatsListPortion PartOf { get; set; }
    public IMvxCommand<IListItem>? BadgeCommand { get; set; }
    public IMvxCommand<IListItem>? ShowDetailsCommand { get; set; }
}
