/*
 * Builds discovery tags: type tags from the tab, the settings and locally excluded types, and sort
 * tags from the tab, the current sort and an optional entity type.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDiscoveryTagsBuilder
{
    IEnumerable<TagListItem> GetTypesTags(int selectedTabIndex, MapDataSettings mapDataSettings, List<EntityType> localExcludedTypes);
    IEnumerable<TagListItem> GetSortTags(int selectedTabIndex, DiscoverSort currentSort, EntityType? entityType);
}
