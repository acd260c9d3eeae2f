/*
 * Discover sort orders numbered from 1, so default(DiscoverSort) is 0, which names no member.
 * DiscoverSortSelectableItem fixes SelectableItem to this enum.
 */
using RenvaRex.Core.ViewModels.Groups.Forum.Data;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class DiscoverSortSelectableItem : SelectableItem<DiscoverSort>
{
}

public enum DiscoverSort
{
    Alphabetic = 1,
    Closest = 2,
    HighestRated = 3,
    MostRecent = 4,
    MostCatches = 5,
    MostRecentCatches = 6,
    // FishCatches sorting
    SpeciesName = 7,
    FishWeight = 8,
    FishLength = 9,
    Type = 10
}
