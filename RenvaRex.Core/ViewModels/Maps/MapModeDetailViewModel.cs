/*
 * Shows a map mode passed in through Prepare as read-only lists. Initialize has the item builder
 * fill each list from the mode once, in a fixed order; only the fish species list is rebuilt
 * later, each time it is expanded or collapsed. Prepare swaps a null parameter or mode for an
 * empty MapMode, so every property getter can read the mode without a null check on the mode
 * itself.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps;

/// <summary>
/// Read-only details of a map mode shared by someone else: its owner, base map and layers, quick
/// actions, pins and filters. The fish species list starts collapsed to a few entries.
/// </summary>
public class MapModeDetailViewModel : BaseViewModel, IMvxViewModel<MapModeDetailViewModel.Parameters>
{
    /// <summary>
    /// The collapsed limit handed to the builder and tested by ShowFishSpeciesToggle: with 7
    /// species the toggle shows, with exactly 5 it does not.
    /// </summary>
    private const int MaxFishSpecies = 5;

    private readonly IMapModeDetailViewModelItemBuilder _itemBuilder;
    /// <summary>
    /// Starts as an empty mode so getters bound before Prepare runs still have a mode to read.
    /// </summary>
    private MapMode _mapMode = new MapMode();
    private bool _isFishSpeciesExpanded;

    public MapModeDetailViewModel(ICoreServices coreServices, IMapModeDetailViewModelItemBuilder itemBuilder)
        : base(coreServices)
    {
        _itemBuilder = itemBuilder;
        ToggleFishSpeciesCommand = new FAMvxAsyncCommand(ToggleFishSpecies);
        ViewName = ViewNameForScreenTracking = "Map Mode Details";
        ShouldTrackScreenView = true;
    }

    public string Name => _mapMode.Name;
    public string Description => _mapMode.Description;
    public string Category => _mapMode.Category?.GetName();
    public string IdentityName => _mapMode.IdentityName;
    /// <summary>
    /// An owner without an image falls back to the user profile placeholder.
    /// </summary>
    public Media IdentityImage => _mapMode.IdentityImage ?? new Media { MediaUri = EntityType.User.GetProfilePlaceholder() };

    public MapModeAvatarViewModel Avatar
    {
        get
        {
            // A mode without its own avatar uses the shared default; its icon becomes an image
            // name and its colour an app colour.
            var avatar = _mapMode.Avatar ?? MapMode.DefaultAvatar;
            return new MapModeAvatarViewModel
            {
                Icon = new Media { MediaUri = avatar.Icon.GetImageName() },
                Color = avatar.Color.GetFAColor()
            };
        }
    }

    public List<IListItem> BaseMapAndLayers { get; } = new List<IListItem>();
    public List<MapQuickActionListItem> QuickActions { get; } = new List<MapQuickActionListItem>();
    public List<TagListItem> AccessPoints { get; } = new List<TagListItem>();
    public List<TagListItem> UnderwaterStructures { get; } = new List<TagListItem>();
    public List<TagListItem> WaterStations { get; } = new List<TagListItem>();
    public List<TagListItem> Waypoints { get; } = new List<TagListItem>();
    public List<TagListItem> WaterTypes { get; } = new List<TagListItem>();
    /// <summary>
    /// Observable, unlike the other lists, because it is refilled after Initialize whenever the
    /// toggle flips.
    /// </summary>
    public FAObservableCollection<TagListItem> FishSpecies { get; } = new FAObservableCollection<TagListItem>();

    public bool IsFishSpeciesExpanded
    {
        get => _isFishSpeciesExpanded;
        private set => SetProperty(ref _isFishSpeciesExpanded, value);
    }

    /// <summary>
    /// The expand toggle is only needed when the collapsed list hides some species.
    /// </summary>
    public bool ShowFishSpeciesToggle => _mapMode.DataSettings.FishSpecies.Count > MaxFishSpecies;

    public IMvxAsyncCommand ToggleFishSpeciesCommand { get; }

    public void Prepare(Parameters parameter)
    {
        // A null parameter or a parameter without a mode both yield an empty mode.
        _mapMode = parameter?.MapMode ?? new MapMode();
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        // The first callback completes at once without acting, so taps it handles change nothing;
        // the second opens a weather layer's details.
        _itemBuilder.BuildBaseMapAndLayersList(_mapMode, _ => Task.CompletedTask, ShowWeatherLayerDetails, BaseMapAndLayers);
        _itemBuilder.BuildQuickItemsList(_mapMode, QuickActions);
        _itemBuilder.BuildAccessPointsItemsList(_mapMode, AccessPoints);
        _itemBuilder.BuildUnderWaterStructuresList(_mapMode, UnderwaterStructures);
        _itemBuilder.BuildWaterStationsList(_mapMode, WaterStations);
        _itemBuilder.BuildWaypointsList(_mapMode, Waypoints);
        _itemBuilder.BuildWaterTypesList(_mapMode, WaterTypes);
        // Uses the current expanded flag, which is false on first load, so the list starts
        // collapsed.
        await _itemBuilder.BuildFishSpeciesItemsList(_mapMode, IsFishSpeciesExpanded, MaxFishSpecies, FishSpecies, AliveToken);
    }

    private Task ToggleFishSpecies() => ExecuteProtected(async () =>
    {
        // Flipped before the rebuild so the builder receives the new state; the toggle again
        // re-expands or re-collapses the list.
        IsFishSpeciesExpanded = !IsFishSpeciesExpanded;
        await _itemBuilder.BuildFishSpeciesItemsList(_mapMode, IsFishSpeciesExpanded, MaxFishSpecies, FishSpecies, AliveToken);
    });

    /// <summary>
    /// Shows the layer's details on a copy of the mode's settings, so adding it there does not
    /// change the shared mode.
    /// </summary>
    private Task ShowWeatherLayerDetails(WeatherLayerType weatherLayerType) => ExecuteProtected(async () =>
    {
        await NavigationService.Navigate<WeatherLayerDetailsViewModel, WeatherLayerDetailsViewModel.Parameters, WeatherLayerDetailsViewModel.Result>(
            new WeatherLayerDetailsViewModel.Parameters
            {
                WeatherLayerType = weatherLayerType,
                WeatherLayerName = weatherLayerType.GetName(),
                MapDataSettings = _mapMode.DataSettings.DeepCloneByExpressionTrees()
            });
    });

    public class Parameters
    {
        public MapMode MapMode { get; set; }
    }
}
