/*
 * Shows a map tools screen that receives the current MapToolsSettings, lists action tools and
 * toggleable display settings, and returns a MapToolsViewModelResult when it closes. Prepare must
 * run before Initialize, because Initialize hands the quick actions from the stored parameters to
 * the quick-actions component. Tapping a toggle item only flips its IsSelected. Tapping an action
 * tool closes the screen with that tool's Id plus rebuilt settings, and going back closes with
 * rebuilt settings only. BuildMapToolsSettings copies the incoming settings and overwrites just
 * the six display flags and, when the component returns them, the quick actions.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps
{

    /// <summary>
    /// Result handed back on close; MapToolSelected stays null when the screen is left via back and
    /// holds the tapped tool's Id when an action tool closed it.
    /// </summary>
    public class MapToolsViewModelResult
    {
        public MapToolsType? MapToolSelected { get; set; }

        /// <summary>
        /// Filled on both close paths, so toggle changes are reported even when no tool was chosen.
        /// </summary>
        public MapToolsSettings? MapToolsSettings { get; set; }
    }

    public class MapToolsViewModel : BaseViewModel,
        IMvxViewModel<MapToolsViewModel.Parameters, MapToolsViewModelResult>
    {
        private readonly IMembershipLevelService _membershipLevelService;
        /// <summary>
        /// Assigned in Prepare; it is null until then, which Initialize does not guard against.
        /// </summary>
        private Parameters? _parameters;
        public IList<MapToolItemViewModel> MapTools { get; private set; }
        public IList<MapToolItemViewModel> DisplaySettings { get; private set; }
        /// <summary>
        /// Declared non-null but not assigned here; ViewDestroy checks it for null before
        /// cancelling its task.
        /// </summary>
        public TaskCompletionSource<object?> CloseCompletionSource { get; set; } = null!;
        public IMvxCommand<MapToolItemViewModel> MapToolClickCommand { get; }
        public IMapManageQuickActionsViewModelComponent QuickActionsViewModel { get; }
        

        public MapToolsViewModel(ICoreServices coreServices, IMembershipLevelService membershipLevelService, IMapManageQuickActionsViewModelComponent quickActionsViewModel) : base(coreServices)
        {
            _membershipLevelService = membershipLevelService;
            QuickActionsViewModel = quickActionsViewModel;
            MapToolClickCommand = new MvxAsyncCommand<MapToolItemViewModel>(MapToolClick);
            ViewName = ViewNameForScreenTracking = "Map Tools & Settings";
            ShouldTrackScreenView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Relies on Prepare having stored parameters with non-null settings; the
            // null-forgiving operators mean a missing value throws here rather than being skipped.
            await QuickActionsViewModel.Initialize(_parameters!.MapToolsSettings!.QuickActions, AliveToken);
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            // None of these items sets ShowToggle, so tapping any of them closes the screen
            // through MapToolClick.
            MapTools = new List<MapToolItemViewModel>
            {
                new()
                {
                    // The badge appears only when the waypoint placement is advertisable and the
                    // Waypoints feature is not enabled; an advertisable placement with the feature
                    // already enabled shows no badge.
                    Id = MapToolsType.AddWaypoint,
                    Title = "Add Waypoint",
                    Subtitle = "Save spots and points of interest",
                    Image = new(){ MediaUri = "waypoint"},
                    ShowVipBadge = _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapToolsWaypoints) && !_membershipLevelService.IsEnabled(Feature.Waypoints)
                },
                new()
                {
                    Id = MapToolsType.Measure,
                    Title = "Measure",
                    Subtitle = "Distance between multiple pins",
                    Image = new(){ MediaUri = "measure_icon"}
                },
                new()
                {
                    Id = MapToolsType.ShareCoordinates,
                    Title = "Share Coordinates",
                    Subtitle = "Share coordinates with others",
                    Image = new(){ MediaUri = "share_coordinates_icon"}
                },
                new()
                {
                    Id = MapToolsType.MissingPoi,
                    Title = "Missing Point of Interest",
                    Subtitle = "Report missing points of interest",
                    Image = new(){ MediaUri = "missing_poi_icon"}
                }
            };

            // Every entry sets ShowToggle, so taps only flip IsSelected, which starts from the
            // incoming settings. BuildMapToolsSettings finds each entry by Id with First, so
            // removing one makes First throw.
            DisplaySettings = new List<MapToolItemViewModel>
            {
                new()
                {
                    Id = MapToolsType.ShowDiscovery,
                    Title = "Discovery",
                    Subtitle = "Toggles the discovery on/off",
                    Image = new() {MediaUri = "discovery_icon"},
                    ShowToggle = true,
                    IsSelected = parameter.MapToolsSettings.ShowDiscovery
                },
                new()
                {
                    Id = MapToolsType.ShowIntelButton,
                    Title = "Fishing Intel",
                    Subtitle = "Toggles the fishing intel button on/off",
                    Image = new() {MediaUri = "local_intel"},
                    ShowToggle = true,
                    IsSelected = parameter.MapToolsSettings.ShowIntelButton
                },
                new()
                {
                    Id = MapToolsType.Compass,
                    Title = "Compass",
                    Subtitle = "Display Compass",
                    Image = new(){ MediaUri = "compass_black_icon"},
                    ShowToggle = true,
                    IsSelected = parameter.MapToolsSettings.ShowCompass
                },
                new()
                {
                    Id = MapToolsType.CurrentCoordinates,
                    Title = "Coordinates",
                    Subtitle = "Display location coordinates",
                    Image = new() { MediaUri = "coordinates_tool_icon" },
                    ShowToggle = true,
                    IsSelected = parameter.MapToolsSettings.ShowCurrentCoordinates
                },
                new()
                {
                    Id = MapToolsType.Zoom,
                    Title = "Zoom",
                    Subtitle = "Display Zoom in/out controls",
                    Image = new() { MediaUri = "zoom_tool_icon" },
                    ShowToggle = true,
                    IsSelected = parameter.MapToolsSettings.ShowZoom
                },
                new()
                {
                    Id = MapToolsType.ShowLabels,
                    Title = "Quick Action Labels",
                    Subtitle = "Display text labels",
                    Image = new(){ MediaUri = "icon_labels"},
                    ShowToggle = true,
                    IsSelected = parameter.MapToolsSettings.ShowLabels
                }
            };
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels only while the view is finishing and the task is still pending, so a
            // completed result is left as it is.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }

        private Task MapToolClick(MapToolItemViewModel itemViewModel)
            => ExecuteProtected(async () =>
            {
                // A toggle change stays on screen and is reported only when the screen later
                // closes.
                if (itemViewModel.ShowToggle)
                {
                    itemViewModel.IsSelected = !itemViewModel.IsSelected;
                    return;
                }

                // The result pairs the tapped tool's Id with the current toggle states and quick
                // actions.
                itemViewModel.IsSelected = !itemViewModel.IsSelected;
                await NavigationService.Close(this, new MapToolsViewModelResult
                {
                    MapToolSelected = itemViewModel.Id,
                    MapToolsSettings = BuildMapToolsSettings()
                });
            });

        /// <summary>
        /// Back still carries the toggle changes, but MapToolSelected stays null, which tells the
        /// caller that no tool was picked.
        /// </summary>
        protected override async Task<bool> BackAsync()
        {
            await NavigationService.Close(this, new MapToolsViewModelResult() { MapToolsSettings = BuildMapToolsSettings() });
            return true;
        }

        private MapToolsSettings BuildMapToolsSettings()
        {
            // Works on a deep clone, so the caller's settings object is not changed, and any field
            // not set below keeps its incoming value. Without parameters a default instance is
            // used.
            var settings = _parameters?.MapToolsSettings?.DeepCloneByExpressionTrees<MapToolsSettings>() ?? new MapToolsSettings();
            settings.ShowCompass = DisplaySettings.First(i => i.Id == MapToolsType.Compass).IsSelected;
            settings.ShowCurrentCoordinates = DisplaySettings.First(i => i.Id == MapToolsType.CurrentCoordinates).IsSelected;
            settings.ShowZoom = DisplaySettings.First(i => i.Id == MapToolsType.Zoom).IsSelected;
            settings.ShowLabels = DisplaySettings.First(i => i.Id == MapToolsType.ShowLabels).IsSelected;
            settings.ShowDiscovery = DisplaySettings.First(i => i.Id == MapToolsType.ShowDiscovery).IsSelected;
            settings.ShowIntelButton = DisplaySettings.First(i => i.Id == MapToolsType.ShowIntelButton).IsSelected;

            // A null return leaves the cloned quick actions unchanged.
            var quickActionsSelected = QuickActionsViewModel.GetSelectedItemsIfValid(false);
            if (quickActionsSelected != null)
            {
                var newSetting = quickActionsSelected;
                settings.QuickActions = newSetting;
            }

            return settings;
        }
        
        /// <summary>
        /// Prepare reads MapToolsSettings directly, so it must be set before navigation.
        /// </summary>
        public class Parameters
        {
            public MapToolsSettings MapToolsSettings { get; set; } = null!;
        }
    }
}
