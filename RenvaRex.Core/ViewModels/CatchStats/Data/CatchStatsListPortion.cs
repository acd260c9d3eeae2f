namespace RenvaRex.Core.ViewModels.CatchStats.Data;

/// <summary>
/// The part of a filter list a row belongs to. AvailableItems is the default, so rows built
/// without a portion count as available.
/// </summary>
public enum CatchStatsListPortion
{
    AvailableItems,
    SelectedItems
}
