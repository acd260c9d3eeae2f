/*
 * Builds discovery tabs from map settings, item counts, the area-too-big flag and the selected
 * index. EntityTypeDictionary maps tab indexes to optional entity types, and two helpers check or
 * find enabled entity indexes.
 */
using System.Collections.ObjectModel;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDiscoveryTabsBuilder
{
    ReadOnlyDictionary<int, EntityType?> EntityTypeDictionary { get; }
    Task<List<DiscoveryTabItemViewModel>> CreateTabs(MapDataSettings mapDataSettings, DiscoverItemCount counts,
        bool isAreaSizeTooBig, int selectedTabIndex);
    bool IsEntityEnabled(int index, MapDataSettings mapDataSettings);
    int GetIndexFirstEnabledEntity(MapDataSettings mapDataSettings);
}
