/*
 * Builds global search list items from a recent search, a search result, a nearby location, or a
 * coordinate with its distance. Recent items take a RecentActionsBag, and the others take a
 * SearchActionsBag.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Preferences;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

public interface IGlobalSearchItemBuilder
{
    IListItem BuildRecentItem(RecentlyUsedSearch<MapSearchModel> item, RecentActionsBag actionBag);
    IListItem BuildSearchItem(MapSearchModel item, SearchActionsBag actionBag);
    IListItem BuildNearbyItem(Location item, SearchActionsBag actionBag);
    IListItem BuildCoordinateItem(Coordinate coordinate, double distance, SearchActionsBag actionBag);
}
