/*
 * Builds the map type and map layer item view models used on map screens, choosing title,
 * description, image, a New badge and a VIP badge from the enum value, the user's preferences and
 * the membership level service. Derived builders reuse the two protected services for further
 * items.
 */
using FAMvxAsyncCommand = RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Maps.Utils;
public class MapViewModelItemBuilder : IMapViewModelItemBuilder
{
    protected readonly IMembershipLevelService _membershipLevelService;
    protected readonly IPreferences _preferences;

    public MapViewModelItemBuilder(
        IMembershipLevelService membershipLevelService,
        IPreferences preferences)
    {
        _membershipLevelService = membershipLevelService;
        _preferences = preferences;
    }

    /// <summary>
    /// The New badge shows only for Satellite3D until it is recorded in UsedMapTypes; the VIP badge
    /// needs a placement, advertisability and no VIP membership. A null isSelected leaves
    /// IsSelected at its default.
    /// </summary>
    public MapTypeItemViewModel CreateMapTypeItemViewModel(MapType mapType, bool? isSelected = null)
    {
        var membershipDiscovery = mapType.GetMembershipDiscoveryPlacement();

        var viewModel = new MapTypeItemViewModel
        {
            Id = mapType,
            Title = mapType.GetName(),
            Subtitle = mapType.GetDescription(),
            BadgeText = (mapType != MapType.Satellite3D || _preferences.UsedMapTypes.Contains(MapType.Satellite3D)) ? "" : Strings.New.ToUpper(),
            ShowVipBadge = membershipDiscovery != null && _membershipLevelService.IsAdvertisable(membershipDiscovery.Value) && _membershipLevelService.IsEnabled(MembershipType.VIP) == false,
            Image = new Media { MediaUri = mapType.GetMapTypeImageName() }
        };

        if (isSelected != null)
        {
            viewModel.IsSelected = isSelected.Value;
        }

        return viewModel;
    }

    /// <summary>
    /// PublicLands and NavionicsDepthCharts carry the New badge until listed in UsedMapLayers;
    /// isFree suppresses the VIP badge, and isSelectable makes IsSelected mirror HasLayer. The
    /// details command calls showLayerDetailsAction directly.
    /// </summary>
    public MapLayerItemViewModel CreateMapLayerItemViewModel(MapLayerType layer, MapDataSettings mapDataSettings, Func<MapLayerType, Task> showLayerDetailsAction, bool isSelectable, bool isFree = false)
    {
        var viewModel = new MapLayerItemViewModel
        {
            Id = layer,
            Title = layer.GetName(),
            Subtitle = layer.GetLayerDescription(),
            BadgeText = layer is not (MapLayerType.PublicLands or MapLayerType.NavionicsDepthCharts) || _preferences.UsedMapLayers.Contains(layer) ? "" : Strings.New.ToUpper(),
            ShowVipBadge = !isFree && _membershipLevelService.IsAdvertisable(layer.GetMapLayersAndPinsMembershipDiscoveryPlacement()) && _membershipLevelService.IsEnabled(MembershipType.VIP) == false,
            IsFree = isFree,
            Image = new Media { MediaUri = layer.GetLayerImageName() },
            ShowDetailsCommand = new FAMvxAsyncCommand(() => showLayerDetailsAction.Invoke(layer))
        };

        if (isSelectable)
        {
            viewModel.IsSelected = mapDataSettings.HasLayer(layer);
        }

        return viewModel;
    }
}
