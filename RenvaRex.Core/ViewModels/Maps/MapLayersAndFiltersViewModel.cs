/*
 * Edits one MapDataSettings instance in place and hands it back when Done closes the screen.
 * Prepare must run before Initialize, because Initialize builds every list from the settings that
 * Prepare stored. The item builder fills each collection and wires clicks to the toggle methods
 * here. Each toggle changes MapDataSettings and then updates the matching item's selection flag.
 * Turning on a locked layer or pin first goes through the membership upgrade flow. Reset swaps in
 * a fresh copy of the defaults and rebuilds all lists.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using RenvaRex.Core.ViewModels.MyProfile.Utils;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Maps.Components;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Maps;

/// <summary>
/// Bottom sheet that edits what a map shows, on the copy of the data settings it is given: map
/// type and layers, weather layers, which pins, and the water type filter. Done returns the edited
/// settings; closing without Done returns null, so the caller keeps its own. Reset goes back to the
/// default settings the caller passed.
/// </summary>
public class MapLayersAndFiltersViewModel : BaseViewModel, IMvxViewModel<MapLayersAndFiltersViewModel.Parameters, MapDataSettings>
{
    private readonly IMapLayersAndFiltersViewModelItemBuilder _itemBuilder;
    private readonly IFeatureUsageTracker _featureUsageTracker;
    private readonly IMembershipLevelService _membershipLevelService;
    /// <summary>
    /// Starts as an empty Parameters, so a null passed to Prepare and the TrackUsage checks still
    /// have an object to read.
    /// </summary>
    private Parameters _parameters = new Parameters();
    private MapLayersAndFiltersTab _selectedTab;

    public MapLayersAndFiltersViewModel(ICoreServices coreServices,
        IMapLayersAndFiltersViewModelItemBuilder itemBuilder,
        IMapLayersAndFiltersWeatherViewModelComponent weatherComponent,
        IFeatureUsageTracker featureUsageTracker,
        IMembershipLevelService membershipLevelService)
        : base(coreServices)
    {
        _itemBuilder = itemBuilder;
        _featureUsageTracker = featureUsageTracker;
        _membershipLevelService = membershipLevelService;
        WeatherComponent = weatherComponent;

        SelectTabCommand = new FAMvxCommand<MapLayersAndFiltersTab>(tab => SelectedTab = tab);
        LayerClickCommand = new FAMvxAsyncCommand<MapLayerItemViewModel>(item => ToggleLayerAsync(item.Id));
        MapTypeClickCommand = new FAMvxAsyncCommand<MapTypeItemViewModel>(SelectMapTypeAsync);
        ResetCommand = new FAMvxAsyncCommand(ResetAsync);
        // Closes with whatever MapDataSettings holds at that moment; after a Reset that is the
        // cloned object, not the instance the caller passed in.
        DoneCommand = new FAMvxAsyncCommand(() => NavigationService.Close(this, MapDataSettings));

        ViewName = "Layers & Filters";
    }

    /// <summary>
    /// If this is still pending when the view finishes, ViewDestroy cancels it.
    /// </summary>
    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    public MapDataSettings MapDataSettings { get; private set; } = new MapDataSettings();

    public MapLayersAndFiltersTab SelectedTab
    {
        get => _selectedTab;
        set => SetProperty(ref _selectedTab, value);
    }

    public IMapLayersAndFiltersWeatherViewModelComponent WeatherComponent { get; }

    public FAObservableCollection<MapTypeItemViewModel> MapTypes { get; } = new FAObservableCollection<MapTypeItemViewModel>();
    public FAObservableCollection<MapLayerItemViewModel> Layers { get; } = new FAObservableCollection<MapLayerItemViewModel>();
    public FAObservableCollection<TagListItem> CommunityPosts { get; } = new FAObservableCollection<TagListItem>();
    public FAObservableCollection<TagListItem> AccessPoints { get; } = new FAObservableCollection<TagListItem>();
    public FAObservableCollection<TagListItem> UnderwaterStructures { get; } = new FAObservableCollection<TagListItem>();
    public FAObservableCollection<TagListItem> Waypoints { get; } = new FAObservableCollection<TagListItem>();
    public FAObservableCollection<TagListItem> WaterTypes { get; } = new FAObservableCollection<TagListItem>();

    public IMvxCommand<MapLayersAndFiltersTab> SelectTabCommand { get; }
    public IMvxAsyncCommand<MapLayerItemViewModel> LayerClickCommand { get; }
    public IMvxAsyncCommand<MapTypeItemViewModel> MapTypeClickCommand { get; }
    public IMvxAsyncCommand ResetCommand { get; }
    public IMvxAsyncCommand DoneCommand { get; }

    public void Prepare(Parameters parameter)
    {
        // A null parameter keeps the previous or empty Parameters, and missing settings fall back
        // to a new MapDataSettings. The tab is written to the field, so no property change is
        // raised.
        _parameters = parameter ?? _parameters;
        MapDataSettings = _parameters.MapDataSettings ?? new MapDataSettings();
        _selectedTab = _parameters.DefaultTab;
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        await ExecuteProtected(BuildListsAsync);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Clean-up runs only when the view is finishing for good, not on a temporary teardown.
        if (viewFinishing)
        {
            WeatherComponent.ViewDestroy();
            if (CloseCompletionSource?.Task.IsCompleted == false)
                CloseCompletionSource.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }

    /// <summary>
    /// Builds each list from the current MapDataSettings, so Reset can call it again after
    /// replacing the settings. The three pin lists share TogglePinAsync and differ only in the pin
    /// set passed in. The weather component gets the same settings instance, with all weather layer
    /// categories.
    /// </summary>
    private async Task BuildListsAsync()
    {
        await _itemBuilder.BuildMapTypesList(MapDataSettings.MapType, MapTypes, AliveToken);
        await _itemBuilder.BuildLayersList(MapDataSettings, ToggleLayerAsync, Layers, AliveToken);
        await _itemBuilder.BuildCommunityPostsList(MapDataSettings, MapDataSettings.MyPostsOnly, TogglePinAsync, CommunityPosts, AliveToken);
        await _itemBuilder.BuildPinList(MapDataSettings, TogglePinAsync, MapDataSettings.AllAccessPointPins, AccessPoints, null, AliveToken);
        await _itemBuilder.BuildPinList(MapDataSettings, TogglePinAsync, MapDataSettings.AllUnderwaterStructurePins, UnderwaterStructures, null, AliveToken);
        await _itemBuilder.BuildPinList(MapDataSettings, TogglePinAsync, MapDataSettings.AvailableWaypointTypes, Waypoints, null, AliveToken);
        await _itemBuilder.BuildWaterTypesList(MapDataSettings, ToggleWaterTypeAsync, WaterTypes, AliveToken);
        await WeatherComponent.Initialize(MapDataSettings, null, WeatherLayerCategory.All, AliveToken);
    }

    private async Task ToggleLayerAsync(MapLayerType layer)
    {
        // Public lands is free; a locked layer is only added once the upgrade enabled the feature.
        if (!MapDataSettings.HasLayer(layer) && layer != MapLayerType.PublicLands
            && !await IsFeatureEnabledAsync(layer.GetFeature(), layer.GetMapLayersAndPinsMembershipDiscoveryPlacement()))
            return;

        // Remove returns false when the layer is absent, which turns this into a toggle.
        if (!MapDataSettings.Layers.Remove(layer))
            MapDataSettings.Layers.Add(layer);

        // Every item with this layer id is re-synced from the settings, not simply flipped.
        foreach (var item in Layers.Where(l => l.Id == layer))
            item.IsSelected = MapDataSettings.HasLayer(layer);

        TrackUsage(layer.ToString());
    }

    private Task SelectMapTypeAsync(MapTypeItemViewModel item)
    {
        MapDataSettings.MapType = item.Id;
        foreach (var mapType in MapTypes)
            mapType.IsSelected = mapType.Id == item.Id;

        TrackUsage(item.Id.ToString());
        return Task.CompletedTask;
    }

    /// <summary>
    /// Tag ids are entity type names.
    /// </summary>
    private async Task TogglePinAsync(TagListItem tag)
    {
        // Tags whose id does not parse to an EntityType are ignored.
        if (!Enum.TryParse<EntityType>(tag.Id, out var pin))
            return;

        // Post pins need the exact post location and waypoint pins the waypoints feature, as on
        // the map toolbar.
        Feature? feature = pin.IsPost() ? Feature.ExactPostLocation : pin.IsWaypoint() ? Feature.Waypoints : null;
        // The posts placement is also chosen for pins with no feature, but it is only used when a
        // feature is set.
        var placement = pin.IsWaypoint() ? MembershipDiscoveryPlacements.VipMapActionToolbarWaypointsItem : MembershipDiscoveryPlacements.VipMapActionToolbarPostsItem;
        // As with layers, the upgrade check runs only when turning a pin on.
        if (!MapDataSettings.HasPin(pin) && feature.HasValue && !await IsFeatureEnabledAsync(feature.Value, placement))
            return;

        if (!MapDataSettings.Pins.Remove(pin))
            MapDataSettings.AddPins(pin);

        tag.Selected = MapDataSettings.HasPin(pin);
        TrackUsage(tag.Id);
    }

    /// <summary>
    /// Returns true at once if the feature is enabled. Otherwise it awaits the upgrade navigation
    /// and checks again, so the result shows whether the user upgraded there.
    /// </summary>
    private async Task<bool> IsFeatureEnabledAsync(Feature feature, MembershipDiscoveryPlacements placement)
    {
        if (_membershipLevelService.IsEnabled(feature))
            return true;

        await _membershipLevelService.NavigateToUpgradeOverviewAsync(feature, placement);
        return _membershipLevelService.IsEnabled(feature);
    }

    /// <summary>
    /// An empty water type filter means every type is shown, so every tag starts selected.
    /// Unselecting one fills the filter with the rest; selecting the last missing one empties it.
    /// </summary>
    private Task ToggleWaterTypeAsync(TagListItem tag)
    {
        if (!Enum.TryParse<WaterType>(tag.Id, out var waterType))
            return Task.CompletedTask;

        // Collects the state after this click: other tags keep their current flag and the clicked
        // tag counts as flipped. With four water types all selected, unselecting one gives three,
        // and those three become the filter.
        var selected = WaterTypes
            .Where(t => t != tag ? t.Selected : !t.Selected)
            .Select(t => Enum.Parse<WaterType>(t.Id))
            .ToList();
        var all = Enum.GetValues<WaterType>();

        // When every enum value ends up selected, the filter is stored as an empty list, meaning
        // all types are shown.
        MapDataSettings.WaterTypes = selected.Count == all.Length ? new List<WaterType>() : selected;
        // Flipped only after the query, which read the flag from before the click.
        tag.Selected = !tag.Selected;
        return Task.CompletedTask;
    }

    private async Task ResetAsync()
    {
        // Clones the defaults so later edits do not change the caller's default object, and a
        // second Reset starts from the same values.
        MapDataSettings = _parameters.DefaultMapDataSettings?.DeepCloneByExpressionTrees() ?? new MapDataSettings();
        await BuildListsAsync();
    }

    private void TrackUsage(string subFeature)
    {
        // An empty or null main feature name turns usage tracking off for this screen.
        if (!string.IsNullOrEmpty(_parameters.FeatureUsageTrackerMainFeature))
            _featureUsageTracker.Track(_parameters.FeatureUsageTrackerMainFeature, subFeature);
    }

    public class Parameters
    {
        public MapLayersAndFiltersTab DefaultTab { get; set; }

        /// <summary>
        /// The settings to edit; the screen changes this instance, so callers pass a copy.
        /// </summary>
        public MapDataSettings MapDataSettings { get; set; }

        /// <summary>
        /// What Reset goes back to.
        /// </summary>
        public MapDataSettings DefaultMapDataSettings { get; set; }

        /// <summary>
        /// Main feature name for usage tracking; no tracking when empty.
        /// </summary>
        public string FeatureUsageTrackerMainFeature { get; set; }
    }
}
