using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

/// <summary>
/// A row that knows which portion of a filter list it belongs to.
/// </summary>
public interface ICatchStatsPortionListItem : IListItem
{
    CatchStatsListPortion PartOf { get; set; }
}
