/*
 * Turns a MapMode's data and tool settings into list-item view models for a map mode detail
 * screen: base map and layer sections with headers, quick actions, fish species tags, pin category
 * tags and water types. Each synchronous Build method clears the caller's list and refills it, so
 * one list can be reused across rebuilds, while fish species are swapped into an observable
 * collection asynchronously. Map type and layer items come from the base MapViewModelItemBuilder,
 * which also holds the membership service behind every VIP badge.
 */
using FAMvxAsyncCommand = RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Data;
using System.Threading;

namespace RenvaRex.Core.ViewModels.Maps.Utils;
public class MapModeDetailViewModelItemBuilder : MapViewModelItemBuilder, IMapModeDetailViewModelItemBuilder
{
    public MapModeDetailViewModelItemBuilder(
        IMembershipLevelService membershipLevelService,
        IPreferences preferences)
        : base(membershipLevelService, preferences)
    {
    }

    /// <summary>
    /// Sections come in a fixed order: the Base Map header and map type item always, then the
    /// Weather Layers and Layers headers only when that kind is present, so no header stands alone;
    /// a mode with two weather layers and no layers yields five items.
    /// </summary>
    public void BuildBaseMapAndLayersList(MapMode mapMode, Func<MapLayerType, Task> showLayerDetailsAction, Func<WeatherLayerType, Task> showWeatherLayerDetails, List<IListItem> targetList)
    {
        targetList.Clear();

        var headerItem = new HeaderListItem { Name = "Base Map" };
        targetList.Add(headerItem);

        targetList.Add(CreateMapTypeItemViewModel(mapMode.DataSettings.MapType));

        if (mapMode.DataSettings.WeatherLayers.Any())
        {
            headerItem = new HeaderListItem { Name = "Weather Layers" };
            targetList.Add(headerItem);

            foreach (var weatherLayerType in mapMode.DataSettings.WeatherLayers)
            {
                targetList.Add(CreateMapWeatherLayerItemViewModel(weatherLayerType, showWeatherLayerDetails));
            }
        }

        if (mapMode.DataSettings.Layers.Any())
        {
            headerItem = new HeaderListItem { Name = "Layers" };
            targetList.Add(headerItem);

            foreach (var layer in mapMode.DataSettings.Layers)
            {
                // Passing isSelectable as false leaves IsSelected untouched, and only PublicLands
                // is marked free, which hides its VIP badge.
                targetList.Add(CreateMapLayerItemViewModel(layer, mapMode.DataSettings, showLayerDetailsAction, false, layer == MapLayerType.PublicLands));
            }
        }
    }

    /// <summary>
    /// The VIP badge needs the weather-layer placement to be advertisable and the user to lack VIP;
    /// the Animated text and play icon are set together or both left null.
    /// </summary>
    private IListItem CreateMapWeatherLayerItemViewModel(WeatherLayerType weatherLayerType, Func<WeatherLayerType, Task> showWeatherLayerDetails) => new WeatherLayerItemViewModel
    {
        Id = weatherLayerType,
        Title = weatherLayerType.GetName(),
        ShowVipBadge = _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapWeatherLayers) && _membershipLevelService.IsEnabled(MembershipType.VIP) == false,
        Subtitle = weatherLayerType.GetShortDescription(),
        Image = new Media { MediaUri = weatherLayerType.GetImage() },
        TagText = weatherLayerType.IsAnimated() ? "Animated" : null,
        TagImage = weatherLayerType.IsAnimated() ? new Media {MediaUri = "play_icon" } : null,
        ShowDetailsCommand = new FAMvxAsyncCommand(() => showWeatherLayerDetails?.Invoke(weatherLayerType))
    };

    /// <summary>
    /// Keeps quick actions in settings order, dropping any that IsAvailableToUser rejects.
    /// </summary>
    public void BuildQuickItemsList(MapMode mapMode, List<MapQuickActionListItem> targetList)
    {
        targetList.Clear();
        targetList.AddRange(mapMode.ToolsSettings.QuickActions
            .Where(c => c.IsAvailableToUser())
            .Select(CreateQuickActionItemViewModel)
            .ToList());
    }

    /// <summary>
    /// Collapsed shows only the first maxFishSpecies items, so with 12 species and a maximum of 5
    /// it shows 5 and expanded shows 12; the projection is deferred and runs when SwitchToAsync
    /// enumerates it, honouring the cancellation token.
    /// </summary>
    public async Task BuildFishSpeciesItemsList(MapMode mapMode, bool isExpanded, int maxFishSpecies, FAObservableCollection<TagListItem> fishSpecies, CancellationToken cancellationToken)
    {
        var availableFishEntities = mapMode.DataSettings.FishSpecies.Select(o => CreateTagItemViewModel(o.Id, o.Description));
        
        await fishSpecies.SwitchToAsync(isExpanded
            ? availableFishEntities
            : availableFishEntities.Take(maxFishSpecies), cancellationToken);
    }

    /// <summary>
    /// Each matching pin becomes a tag whose Id is the enum name and whose label is its plural
    /// form; the other pin lists below follow the same pattern with a different filter.
    /// </summary>
    public void BuildAccessPointsItemsList(MapMode mapMode, List<TagListItem> targetList)
    {
        targetList.Clear();
        targetList.AddRange(mapMode.DataSettings.Pins
            .Where(p => p.IsAccessPoint())
            .Select(e => CreateTagItemViewModel(e.ToString(), e.Pluralize(true)))
            .ToList());
    }

    public void BuildUnderWaterStructuresList(MapMode mapMode, List<TagListItem> targetList)
    {
        targetList.Clear();
        targetList.AddRange(mapMode.DataSettings.Pins
            .Where(p => p.IsUnderWaterStructure())
            .Select(e => CreateTagItemViewModel(e.ToString(), e.Pluralize(true)))
            .ToList());
    }

    public void BuildWaterStationsList(MapMode mapMode, List<TagListItem> targetList)
    {
        targetList.Clear();
        // Only river gauges and NOAA buoys count as water stations here.
        targetList.AddRange(mapMode.DataSettings.Pins
            .Where(p => p is EntityType.Gauge or EntityType.Buoy)
            .Select(e => CreateTagItemViewModel(e.ToString(), e.Pluralize(true)))
            .ToList());
    }

    /// <summary>
    /// Only pins for which IsWaypoint holds are listed.
    /// </summary>
    public void BuildWaypointsList(MapMode mapMode, List<TagListItem> targetList)
    {
        targetList.Clear();
        targetList.AddRange(mapMode.DataSettings.Pins
            .Where(p => p.IsWaypoint())
            .Select(w => CreateTagItemViewModel(w.ToString(), w.Pluralize(true)))
            .ToList());
    }

    public void BuildWaterTypesList(MapMode mapMode, List<TagListItem> targetList)
    {
        targetList.Clear();
        targetList.AddRange(mapMode.DataSettings.WaterTypes.Select(e => CreateTagItemViewModel(e.ToString(), e.GetName())).ToList());
    }

    /// <summary>
    /// Every tag gets the Gray style; the image is optional and no caller here passes one.
    /// </summary>
    private TagListItem CreateTagItemViewModel(string id, string description, Media image = null) =>
        new TagListItem
        {
            Id = id,
            Name = description,
            Image = image,
            TagListItemStyle = TagListItemStyle.Gray
        };
 
    /// <summary>
    /// The VIP badge shows only when GetPlacement returns a MembershipDiscoveryPlacements value
    /// that is advertisable; a null placement fails the pattern match and leaves it hidden.
    /// </summary>
    private MapQuickActionListItem CreateQuickActionItemViewModel(MapQuickMenuOption option)
    {
        var viewModel = new MapQuickActionListItem
        {
            Id = option.ToString(),
            Name = option.GetTitle(),
            Subtitle = option.GetDescription(),
            Image = option.GetImageName(),
            ShouldTint = option.ShouldTintIcon(),
            ShouldFill = option.ShouldFillIcon(),
            ShowVipBadge =  option.GetPlacement() is MembershipDiscoveryPlacements placement && _membershipLevelService.IsAdvertisable(placement),
            Option = option
        };

        return viewModel;
    }
}
