using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Forecast;
using RenvaRex.Core.ViewModels.Maps.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.ViewModels.Searches;
using RenvaRex.Core.ViewModels.Waypoints.Components;

namespace RenvaRex.Core.ViewModels.Maps;

/// <summary>
/// The discover map screen. Its map data and tools come from the active map mode; pin, layer and
/// tool changes are made on that mode and tracked as user changes. Actions the map view itself
/// performs (zoom, current location, north, measuring, sharing coordinates, adding a waypoint or
/// a missing point of interest) are handed to the view through MapActionInteraction.
/// </summary>
public class DiscoverMapViewModel : BaseViewModel
{
    private readonly IMapModesManager _mapModesManager;
    private readonly IMembershipLevelService _membershipLevelService;
    private CompassMode _compassMode;
    private bool _isShowingLocalIntel;
    private MvxSubscriptionToken _mapModeSelectedSubscription;

    public IFAMapViewModelComponent MapViewModelComponent { get; }
    public IDiscoveryViewModelComponent DiscoveryViewModelComponent { get; }
    public IDiscoverMapQuickActionsViewModelComponent QuickActionsViewModelComponent { get; }
    public IWeatherTimelineViewModelComponent WeatherTimelineViewModelComponent { get; }
    public CardDisplayModeControl WaypointsListDisplay { get; } = new CardDisplayModeControl();

    /// <summary>
    /// Raised with the map action the view has to carry out.
    /// </summary>
    public ITMvxInteraction<MapQuickMenuOption> MapActionInteraction { get; }

    public MapModesSettings MapModesSettings { get; private set; }

    public MapDataSettings MapDataSettings => MapModesSettings?.ActiveMapMode?.DataSettings;

    public MapToolsSettings MapToolsSettings => MapModesSettings?.ActiveMapMode?.ToolsSettings ?? new MapToolsSettings();

    public bool HasAnyFilterApplied => MapDataSettings?.HasAnyFilter(true) ?? false;

    public bool CanShowLocalIntel => MapToolsSettings.ShowIntelButton;

    public bool IsShowingLocalIntel
    {
        get => _isShowingLocalIntel;
        private set => SetProperty(ref _isShowingLocalIntel, value);
    }

    public CompassMode CompassMode
    {
        get => _compassMode;
        set => SetProperty(ref _compassMode, value);
    }

    public IMvxAsyncCommand ShowSearchCommand { get; }
    public IMvxAsyncCommand ShowSettingsCommand { get; }
    public IMvxAsyncCommand ShowToolsCommand { get; }
    public IMvxAsyncCommand ShowMapModesCommand { get; }
    public IMvxAsyncCommand ShowForecastCommand { get; }
    public IMvxCommand ShowLocalIntelCommand { get; }
    public IMvxCommand ShowQuickActionsCommand { get; }
    public IMvxCommand ShowDiscoveryToggleCommand { get; }
    public IMvxCommand ShowWaypointsListToggleCommand { get; }
    public IMvxCommand MyLocationClickCommand { get; }
    public IMvxCommand ZoomInCommand { get; }
    public IMvxCommand ZoomOutCommand { get; }
    public IMvxCommand PointNorthCommand { get; }
    public IMvxCommand AddMissingPointOfInterestCommand { get; }

    public DiscoverMapViewModel(
        ICoreServices coreServices,
        IMvxHelper mvxHelper,
        IMapModesManager mapModesManager,
        IMembershipLevelService membershipLevelService,
        IFAMapViewModelComponent mapViewModelComponent,
        IDiscoveryViewModelComponent discoveryViewModelComponent,
        IDiscoverMapQuickActionsViewModelComponent quickActionsViewModelComponent,
        IWeatherTimelineViewModelComponent weatherTimelineViewModelComponent)
        : base(coreServices)
    {
        _mapModesManager = mapModesManager;
        _membershipLevelService = membershipLevelService;
        MapViewModelComponent = mapViewModelComponent;
        DiscoveryViewModelComponent = discoveryViewModelComponent;
        QuickActionsViewModelComponent = quickActionsViewModelComponent;
        WeatherTimelineViewModelComponent = weatherTimelineViewModelComponent;
        MapActionInteraction = mvxHelper.CreateInteraction<MapQuickMenuOption>();
        MapModesSettings = mapModesManager.DefaultMapModesSettings;

        ShowSearchCommand = new FAMvxAsyncCommand(ShowSearchAsync);
        ShowSettingsCommand = new FAMvxAsyncCommand(ShowSettingsAsync);
        ShowToolsCommand = new FAMvxAsyncCommand(ShowToolsAsync);
        ShowMapModesCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<MapModesViewModel>());
        ShowForecastCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<ForecastQuickViewModel, ForecastQuickViewModel.Parameters>(
            new ForecastQuickViewModel.Parameters { Coordinates = MapViewModelComponent.MapPosition?.Coordinates }));
        ShowLocalIntelCommand = new FAMvxCommand(() => IsShowingLocalIntel = CanShowLocalIntel && !IsShowingLocalIntel);
        ShowQuickActionsCommand = new FAMvxCommand(() => MapActionInteraction.Raise(MapQuickMenuOption.QuickActions));
        ShowDiscoveryToggleCommand = new FAMvxCommand(ToggleDiscovery);
        ShowWaypointsListToggleCommand = new FAMvxCommand(ToggleWaypointsList);
        MyLocationClickCommand = new FAMvxCommand(() => MapActionInteraction.Raise(MapQuickMenuOption.CurrentLocation));
        ZoomInCommand = new FAMvxCommand(() => MapActionInteraction.Raise(MapQuickMenuOption.ZoomIn));
        ZoomOutCommand = new FAMvxCommand(() => MapActionInteraction.Raise(MapQuickMenuOption.ZoomOut));
        PointNorthCommand = new FAMvxCommand(PointNorth);
        AddMissingPointOfInterestCommand = new FAMvxCommand(() => MapActionInteraction.Raise(MapQuickMenuOption.ToolMissingPointOfInterest));

        ViewName = "Map";
        ViewNameForScreenTracking = "Map - Discover";
        ShouldTrackScreenView = true;
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        await ExecuteProtected(async () =>
        {
            MapModesSettings = await _mapModesManager.GetMapModesSettings(AliveToken);

            MapViewModelComponent.Initialize(() => MapDataSettings ?? new MapDataSettings(), AliveToken);
            MapViewModelComponent.OnMapMoved = OnMapMovedAsync;
            DiscoveryViewModelComponent.SetMasterToken(AliveToken);
            DiscoveryViewModelComponent.OnZoomInToDiscoveryLevel = () => MapActionInteraction.Raise(MapQuickMenuOption.ZoomIn);

            QuickActionsViewModelComponent.Initialize(this);
            QuickActionsViewModelComponent.CreateToolbars();
            await WeatherTimelineViewModelComponent.InitializeAsync(this);
            await RaiseAllPropertiesChanged();
        });

        _mapModeSelectedSubscription = Messenger.SubscribeOnMainThread<MapModeSelectedMessage>(_ => ExecuteProtected(OnMapModeSelectedAsync));
    }

    /// <summary>
    /// A mode picked on the map modes screen becomes the map's: its pins, layers and tools are
    /// drawn again.
    /// </summary>
    private async Task OnMapModeSelectedAsync()
    {
        MapModesSettings = await _mapModesManager.GetMapModesSettings(AliveToken);
        QuickActionsViewModelComponent.CreateToolbars();
        await RaiseAllPropertiesChanged();
        await MapViewModelComponent.ReloadMapItemsAsync();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        if (viewFinishing)
        {
            DiscoveryViewModelComponent.ViewDestroy();
            _mapModeSelectedSubscription?.Dispose();
        }

        base.ViewDestroy(viewFinishing);
    }

    /// <summary>
    /// Each settled camera move lists the new region in the discovery sheet, when the active map
    /// mode shows discovery.
    /// </summary>
    private Task OnMapMovedAsync(MapMovement movement)
    {
        DiscoveryViewModelComponent.SetTargetLocation(movement.MapRegion?.Center);
        if (!MapToolsSettings.ShowDiscovery || MapDataSettings == null)
        {
            return Task.CompletedTask;
        }

        return DiscoveryViewModelComponent.ShowDebounced(movement.MapRegion, MapDataSettings, DiscoveryViewModelComponent.DisplayMode, AliveToken);
    }

    public void StartMeasure() => MapActionInteraction.Raise(MapQuickMenuOption.ToolMeasure);

    public void ShareCoordinates() => MapActionInteraction.Raise(MapQuickMenuOption.ToolShareCoordinates);

    public void TriggerAddWaypointInteraction() => MapActionInteraction.Raise(MapQuickMenuOption.ToolAddWaypoints);

    /// <summary>
    /// Shows or hides the compass on the active map mode.
    /// </summary>
    public void CompassVisiblityToggle(bool showCompass)
    {
        MapToolsSettings.ShowCompass = showCompass;
        _ = ExecuteProtected(TrackMapModeChangesAsync);
    }

    /// <summary>
    /// Adds the pin type when the map does not show it and removes it when it does.
    /// </summary>
    public Task TogglePinAsync(MapQuickMenuOption option, EntityType entityType) => ExecuteProtected(async () =>
    {
        var settings = MapDataSettings;
        if (settings == null || !await IsOptionEnabledAsync(option, entityType))
            return;

        if (settings.HasPin(entityType))
            settings.Pins.Remove(entityType);
        else
            settings.AddPins(entityType);

        await TrackMapModeChangesAsync();
    });

    /// <summary>
    /// Adds the map layer when the map does not show it and removes it when it does.
    /// </summary>
    public Task ToggleLayerAsync(MapQuickMenuOption option, MapLayerType mapLayerType) => ExecuteProtected(async () =>
    {
        var settings = MapDataSettings;
        if (settings == null || !await IsOptionEnabledAsync(option, null))
            return;

        if (!settings.Layers.Remove(mapLayerType))
            settings.Layers.Add(mapLayerType);

        await TrackMapModeChangesAsync();
    });

    /// <summary>
    /// An option gated by a membership feature the user lacks opens the upgrade overview first; it
    /// goes on only when the upgrade enabled the feature.
    /// </summary>
    private async Task<bool> IsOptionEnabledAsync(MapQuickMenuOption option, EntityType? contextEntityType)
    {
        if (option.GetFeature() is not Feature feature || _membershipLevelService.IsEnabled(feature))
            return true;

        await _membershipLevelService.NavigateToUpgradeOverviewAsync(feature,
            option.GetPlacement() ?? MembershipDiscoveryPlacements.VipMapBadge, contextEntityType);

        return _membershipLevelService.IsEnabled(feature);
    }

    /// <summary>
    /// Replaces the weather layers the map shows.
    /// </summary>
    public async Task SetWeatherLayersAsync(params WeatherLayerType[] weatherLayers)
    {
        var settings = MapDataSettings;
        if (settings == null)
            return;

        settings.WeatherLayers = weatherLayers.Distinct().ToList();
        await TrackMapModeChangesAsync();
    }

    public Task RemoveAllWeatherLayersAsync() => SetWeatherLayersAsync();

    /// <summary>
    /// The map is drawn again with the changed pins and layers, and an open discovery sheet lists
    /// the region again.
    /// </summary>
    private async Task TrackMapModeChangesAsync()
    {
        await _mapModesManager.TrackActiveMapModeChanges(MapModesSettings, true, AliveToken);
        QuickActionsViewModelComponent.CreateToolbars();
        await RaisePropertyChanged(nameof(MapDataSettings));
        await RaisePropertyChanged(nameof(MapToolsSettings));
        await RaisePropertyChanged(nameof(HasAnyFilterApplied));

        await MapViewModelComponent.ReloadMapItemsAsync();
        if (DiscoveryViewModelComponent.IsVisible && MapViewModelComponent.CurrentMapRegion != null && MapDataSettings != null)
        {
            await DiscoveryViewModelComponent.Show(MapViewModelComponent.CurrentMapRegion, MapDataSettings, DiscoveryViewModelComponent.DisplayMode, AliveToken);
        }
    }

    /// <summary>
    /// Searches around the visible region; a picked place moves the map onto it.
    /// </summary>
    private async Task ShowSearchAsync()
    {
        var result = await NavigationService.Navigate<LocationSearchViewModel, LocationSearchViewModel.Parameters, LocationSearchViewModel.Result>(
            new LocationSearchViewModel.Parameters
            {
                MapRegion = MapViewModelComponent.CurrentMapRegion,
                ViewNameForScreenTracking = "Map - Search"
            });

        var coordinates = result?.LocationEntity?.ToMapSearchModel()?.LocationInfo?.Coordinates;
        if (coordinates != null)
        {
            MapViewModelComponent.MoveTo(coordinates);
        }
    }

    /// <summary>
    /// Opens the layers and filters of the active map mode on a copy; a returned result replaces
    /// the mode's data settings.
    /// </summary>
    private async Task ShowSettingsAsync()
    {
        if (MapDataSettings == null)
            return;

        var result = await NavigationService.Navigate<MapLayersAndFiltersViewModel, MapLayersAndFiltersViewModel.Parameters, MapDataSettings>(
            new MapLayersAndFiltersViewModel.Parameters
            {
                DefaultTab = MapLayersAndFiltersTab.Layers,
                MapDataSettings = MapDataSettings.DeepCloneByExpressionTrees(),
                DefaultMapDataSettings = MapDataSettings.DeepCloneByExpressionTrees(),
                FeatureUsageTrackerMainFeature = "Map"
            });

        if (result != null)
        {
            MapModesSettings.ActiveMapMode.DataSettings = result;
            await TrackMapModeChangesAsync();
        }
    }

    /// <summary>
    /// Opens the map tools; returned settings replace the mode's tools settings and a picked tool
    /// is started.
    /// </summary>
    private async Task ShowToolsAsync()
    {
        var result = await NavigationService.Navigate<MapToolsViewModel, MapToolsViewModel.Parameters, MapToolsViewModelResult>(
            new MapToolsViewModel.Parameters { MapToolsSettings = MapToolsSettings });

        if (result == null)
            return;

        if (result.MapToolsSettings != null && MapModesSettings?.ActiveMapMode != null)
        {
            MapModesSettings.ActiveMapMode.ToolsSettings = result.MapToolsSettings;
            await TrackMapModeChangesAsync();
        }

        switch (result.MapToolSelected)
        {
            case MapToolsType.AddWaypoint:
                TriggerAddWaypointInteraction();
                break;
            case MapToolsType.Measure:
                StartMeasure();
                break;
            case MapToolsType.ShareCoordinates:
                ShareCoordinates();
                break;
            case MapToolsType.MissingPoi:
                MapActionInteraction.Raise(MapQuickMenuOption.ToolMissingPointOfInterest);
                break;
            case MapToolsType.Compass:
                CompassVisiblityToggle(!MapToolsSettings.ShowCompass);
                break;
        }
    }

    /// <summary>
    /// Stops turning the map with the device and turns it back to north.
    /// </summary>
    private void PointNorth()
    {
        CompassMode = CompassMode.None;
        MapActionInteraction.Raise(MapQuickMenuOption.PointNorth);
    }

    private void ToggleDiscovery()
    {
        if (DiscoveryViewModelComponent.IsVisible)
        {
            DiscoveryViewModelComponent.Hide();
        }
        else if (MapViewModelComponent.CurrentMapRegion != null && MapDataSettings != null)
        {
            ExecuteProtected(() => DiscoveryViewModelComponent.Show(MapViewModelComponent.CurrentMapRegion, MapDataSettings, DisplayMode.HalfExpanded, AliveToken));
        }
        else
        {
            MapActionInteraction.Raise(MapQuickMenuOption.ToolDiscovery);
        }
    }

    private void ToggleWaypointsList()
    {
        if (WaypointsListDisplay.IsVisible)
            WaypointsListDisplay.Hide();
        else
            WaypointsListDisplay.Show();
    }
}
