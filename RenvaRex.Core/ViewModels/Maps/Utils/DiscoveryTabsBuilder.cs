/*
 * Builds the discovery panel's tabs, one per entry of a fixed table that maps tab indices to
 * entity types, with the posts index mapping to null. CreateTabs walks indices 0 to 7 and asks
 * index-based helpers for each tab's title, enabled state and data presence. Those helpers send
 * the posts index to post-specific code and every other index to overloads keyed by entity type.
 * Enabled state comes from the pins in MapDataSettings, counts come from DiscoverItemCount, and a
 * null counts object reads as zero. The Order constants also serve as the tab indices that
 * DiscoveryUsageTracker switches on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public class DiscoveryTabsBuilder : IDiscoveryTabsBuilder
{
    /// <summary>
    /// These values are both tab positions and dictionary keys. They must stay contiguous from 0,
    /// because the loops below index EntityTypeDictionary with every value from 0 to Count - 1, and
    /// a gap would throw KeyNotFoundException.
    /// </summary>
    public class Order
    {
        public const int Posts = 0;
        public const int Waters = 1;
        public const int Species = 2;
        public const int Anglers = 3;
        public const int AccessPoints = 4;
        public const int UnderwaterStructures = 5;
        public const int Buoys = 6;
        public const int Gauges = 7;
    }

    public ReadOnlyDictionary<int, EntityType?> EntityTypeDictionary { get; }

    public DiscoveryTabsBuilder()
    {
        // Posts has no EntityType and maps to null. Each "!.Value" lookup below runs only after
        // the Posts index has been routed elsewhere.
        EntityTypeDictionary = new ReadOnlyDictionary<int, EntityType?>(new Dictionary<int, EntityType?>
        {
            { Order.Posts, null },
            { Order.Waters, EntityType.BodyOfWater },
            { Order.Species, EntityType.FishSpecies },
            { Order.Anglers, EntityType.User },
            { Order.AccessPoints, EntityType.AccessPoint },
            { Order.UnderwaterStructures, EntityType.UnderwaterStructure },
            { Order.Buoys, EntityType.Buoy },
            { Order.Gauges, EntityType.Gauge },
        });
    }

    /// <summary>
    /// No asynchronous work is done; the list is wrapped in an already completed task.
    /// </summary>
    public Task<List<DiscoveryTabItemViewModel>> CreateTabs(
        MapDataSettings mapDataSettings,
        DiscoverItemCount counts,
        bool isAreaSizeTooBig,
        int selectedTabIndex)
    {
        var tabs = new List<DiscoveryTabItemViewModel>();
        for (var i = 0; i < EntityTypeDictionary.Count; i++)
        {
            tabs.Add(new DiscoveryTabItemViewModel
            {
                Title = GetTitle(i, counts, isAreaSizeTooBig, mapDataSettings),
                IsEnabled = IsEntityEnabled(i, mapDataSettings),
                HasData = HasData(i, counts),
                IsSelected = selectedTabIndex == i,
            });
        }
        return Task.FromResult(tabs);
    }

    public bool IsEntityEnabled(int index, MapDataSettings mapDataSettings)
    {
        // An index outside 0 to 7 throws KeyNotFoundException from the dictionary lookup.
        return index == Order.Posts
            ? IsPostEnabled(mapDataSettings)
            : IsEntityEnabled(EntityTypeDictionary[index]!.Value, mapDataSettings);
    }

    /// <summary>
    /// The species tab is always enabled, so when the checks return normally the result is 0, 1 or
    /// 2. A result of -1 means no tab was enabled.
    /// </summary>
    public int GetIndexFirstEnabledEntity(MapDataSettings mapDataSettings)
    {
        for (var i = 0; i < EntityTypeDictionary.Count; i++)
        {
            if (IsEntityEnabled(i, mapDataSettings))
            {
                return i;
            }
        }
        return -1;
    }

    private string GetTitle(
        int index,
        DiscoverItemCount counts,
        bool isAreaSizeTooBig,
        MapDataSettings mapDataSettings)
    {
        return index == Order.Posts
            ? GetPostTitle(counts, isAreaSizeTooBig, mapDataSettings)
            : GetTitle(EntityTypeDictionary[index]!.Value, counts, isAreaSizeTooBig, mapDataSettings);
    }

    private string GetPostTitle(
        DiscoverItemCount counts,
        bool isAreaSizeTooBig,
        MapDataSettings mapDataSettings)
    {
        // For example, 12 posts give "Posts (12)". The count is omitted when the area is too big
        // or post pins are off, giving just "Posts".
        return "Posts"
               + (isAreaSizeTooBig || !IsPostEnabled(mapDataSettings) ? "" : $" ({counts?.Posts ?? 0})");
    }

    private string GetTitle(
        EntityType entityType,
        DiscoverItemCount counts,
        bool isAreaSizeTooBig,
        MapDataSettings mapDataSettings)
    {
        var count = GetDataCount(entityType, counts);
        // The count suffix follows the same rule as the posts title: it is omitted when the area
        // is too big or the type is disabled.
        return entityType.Pluralize()
               + (isAreaSizeTooBig || !IsEntityEnabled(entityType, mapDataSettings) ? "" : $" ({count})");
    }

    private int GetDataCount(EntityType entityType, DiscoverItemCount counts)
    {
        // Any type without a mapped counter, or a null counts object, yields 0.
        return entityType switch
        {
            EntityType.BodyOfWater => counts?.BodiesOfWater ?? 0,
            EntityType.FishSpecies => counts?.FishSpecies ?? 0,
            EntityType.User => counts?.Anglers ?? 0,
            EntityType.Buoy => counts?.Buoys ?? 0,
            EntityType.Gauge => counts?.Gauges ?? 0,
            EntityType.AccessPoint => counts?.AccessPoints ?? 0,
            EntityType.UnderwaterStructure => counts?.UnderwaterStructures ?? 0,
            _ => 0,
        };
    }

    private bool IsEntityEnabled(EntityType entityType, MapDataSettings mapDataSettings)
    {
        // Species and anglers are enabled whatever the settings are. Access points and underwater
        // structures are enabled when any of their pin variants is on, and every other type checks
        // its own pin.
        return entityType switch
        {
            EntityType.AccessPoint => mapDataSettings.HasAnyAccessPointPin(),
            EntityType.UnderwaterStructure => mapDataSettings.HasAnyUnderwaterStructurePin(),
            EntityType.FishSpecies => true,
            EntityType.User => true,
            _ => mapDataSettings.HasPin(entityType),
        };
    }

    private bool IsPostEnabled(MapDataSettings mapDataSettings)
    {
        // Null settings count as disabled.
        return mapDataSettings?.HasAnyPostPin() ?? false;
    }

    private bool HasData(int index, DiscoverItemCount counts)
    {
        return index == Order.Posts
            ? HasPostData(counts)
            : HasData(EntityTypeDictionary[index]!.Value, counts);
    }

    private bool HasData(EntityType entityType, DiscoverItemCount counts)
    {
        return GetDataCount(entityType, counts) > 0;
    }

    private bool HasPostData(DiscoverItemCount counts)
    {
        // A null counts object makes the lifted comparison false.
        return counts?.Posts > 0;
    }
}
