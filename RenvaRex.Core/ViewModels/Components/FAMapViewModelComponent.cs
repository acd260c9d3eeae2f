/*
 * Binds a map view to the loading of map data. The view's commands come in here: camera moves load
 * the items of the new region through the data loader, drawn tiles load their points through the
 * tiles manager, and taps either zoom in or select an item. Results go back out through bindable
 * properties and MvvmCross interactions. Initialize should run first, because it supplies the
 * settings producer and the screen token that every load and token renewal uses. Region loads
 * share one renewable token source, so a load whose token is cancelled by the time it returns is
 * dropped.
 */
using System.Globalization;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Components.Map;
using RenvaRex.Core.ViewModels.GeoLocation.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.ViewModels.Maps.Utils;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// The map part of a screen. Each camera move loads the pins of the visible region (only the
    /// ones not seen yet reach the view through NewMapItems), and each tile the view draws loads
    /// its cluster points. A tap near clusters zooms in on them; a tap on a pin selects it.
    /// </summary>
    public class FAMapViewModelComponent : BaseViewModelComponent, IFAMapViewModelComponent
    {
        /// <summary>
        /// The zoom added when the user taps on a cluster.
        /// </summary>
        private const float ClusterZoomStep = 2;

        private readonly IMapDataLoader _mapDataLoader;
        private readonly ITilesManager _tilesManager;
        private readonly ILocationService _locationService;
        /// <summary>
        /// Renewed when the camera is about to move, on each move and when the map is cleared.
        /// LoadRegionAsync checks the token it was given and drops its result when that token is
        /// cancelled.
        /// </summary>
        private readonly RenewableCancellationTokenSource _loadTokenSource = new RenewableCancellationTokenSource();
        /// <summary>
        /// Until Initialize supplies a producer, loads use fresh default settings. A null producer
        /// passed to Initialize keeps this one.
        /// </summary>
        private Func<MapDataSettings> _mapDataSettingsProducer = () => new MapDataSettings();
        /// <summary>
        /// Until Initialize runs this is the default token, which is never cancelled.
        /// </summary>
        private CancellationToken _aliveToken;
        private MapPosition _mapPosition;
        private MapRootPosition _rootPosition;
        /// <summary>
        /// Each load replaces the value rather than appending to it, so the view must read it on
        /// every change.
        /// </summary>
        private IEnumerable<MapItem> _newMapItems = Enumerable.Empty<MapItem>();
        private IEnumerable<MapLayerType> _layers = Enumerable.Empty<MapLayerType>();
        private bool _canZoom = true;
        private bool _myPostsOnly;
        private FAMapInitializationStatus _initializationStatus = FAMapInitializationStatus.NotStarted;
        /// <summary>
        /// These two corners are recomputed after each region load and nulled by ClearMapItems.
        /// </summary>
        private Coordinate _southwestPoint;
        private Coordinate _northEastPoint;

        public FAMapViewModelComponent(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IMapDataLoader mapDataLoader,
            ITilesManager tilesManager,
            ILocationService locationService,
            IMapTypeViewModelComponent mapTypeViewModelComponent,
            IMembershipLevelViewModelComponent membershipLevelViewModelComponent) : base(coreServices)
        {
            _mapDataLoader = mapDataLoader;
            _tilesManager = tilesManager;
            _locationService = locationService;
            MapTypeViewModelComponent = mapTypeViewModelComponent;
            MembershipLevelViewModelComponent = membershipLevelViewModelComponent;

            // The interactions are exposed as read-only interfaces. Raising them casts to
            // ITMvxInteraction, so the helper's objects must implement it, or the cast throws
            // InvalidCastException.
            ClearMapItemsInteraction = mvxHelper.CreateInteraction();
            DeleteMapItemInteraction = mvxHelper.CreateInteraction<MapItem>();
            ToggleMapItemSelectionInteraction = mvxHelper.CreateInteraction<MapItem>();
            ZoomToRegionInteraction = mvxHelper.CreateInteraction<(Coordinate TopLeft, Coordinate BottomRight)>();
            EnableMapTilesInteraction = mvxHelper.CreateInteraction();
            DisableMapTilesInteraction = mvxHelper.CreateInteraction();

            // Tile loads run on the screen token rather than on _loadTokenSource, so renewing that
            // source for a camera move does not hand them a new token.
            LoadTilesPointsCommand = new FAMvxCommand<MapTilesCoordinates>(tile => ExecuteProtected(() => _tilesManager.LoadPoints(tile, _aliveToken)));
            // Renews the token source before the camera starts moving. The bool argument is
            // ignored.
            MapWillMoveCommand = new FAMvxCommand<bool>(_ => _loadTokenSource.Renew(_aliveToken));
            MapMovedCommand = new FAMvxCommand<MapMovement>(movement => ExecuteProtected(() => MapMovedAsync(movement)));
            SelectMapItemCommand = new FAMvxCommand<string>(id => ExecuteProtected(() => SelectMapItemAsync(id)));
            MapClickedCommand = new FAMvxCommand<MapClick>(MapClicked);
            MapLongClickCommand = new FAMvxCommand<MapClick>(_ => { });
            ShowCurrentCoordinatesCommand = new FAMvxCommand(() => CanShowCurrentLocationCoordinates = !CanShowCurrentLocationCoordinates);
            MoveToRootLocationCommand = new FAMvxCommand(MoveToRootLocation);
            EnsureInitializedCommand = new FAMvxCommand(EnsureInitialized);
        }

        public MapPosition MapPosition
        {
            get => _mapPosition;
            private set
            {
                // SetProperty returns true only when the value actually changed. Only then is the
                // derived PositionAsString announced as well.
                if (SetProperty(ref _mapPosition, value))
                {
                    RaisePropertyChanged(nameof(PositionAsString));
                }
            }
        }

        public MapRootPosition RootPosition
        {
            get => _rootPosition;
            private set => SetProperty(ref _rootPosition, value);
        }

        public Heading Heading { get; private set; }
        public bool ShouldFollowHeading { get; private set; }

        public IEnumerable<MapItem> NewMapItems
        {
            get => _newMapItems;
            private set => SetProperty(ref _newMapItems, value);
        }

        public IEnumerable<MapLayerType> Layers
        {
            get => _layers;
            private set => SetProperty(ref _layers, value);
        }

        /// <summary>
        /// Tile zoom is capped at level 18.
        /// </summary>
        public ZoomSettings ZoomSettings { get; } = new ZoomSettings { MaxTileZoomLevel = 18 };
        public TilesSettings TilesSettings { get; } = new TilesSettings();
        public float? MinZoom { get; private set; }
        public float? MaxZoom { get; private set; }

        public bool CanZoom
        {
            get => _canZoom;
            set => SetProperty(ref _canZoom, value);
        }

        public bool CanSelectItems { get; private set; } = true;
        public bool CanEditCurrentLocationCoordinates { get; private set; }
        public bool CanShowCurrentLocationCoordinates { get; private set; }
        public bool ShowRootLocationAvailableNavigator => RootPosition != null;
        public bool ShowMapTypeSelector { get; private set; } = true;

        /// <summary>
        /// InvariantCulture keeps a dot as the decimal separator on every device locale. For
        /// example, latitude 48.8566 and longitude 2.3522 give "48.85660, 2.35220". With no
        /// position or no coordinates the text is empty.
        /// </summary>
        public string PositionAsString => MapPosition?.Coordinates == null
            ? string.Empty
            : string.Format(CultureInfo.InvariantCulture, "{0:F5}, {1:F5}", MapPosition.Coordinates.Latitude, MapPosition.Coordinates.Longitude);

        public bool MyPostsOnly
        {
            get => _myPostsOnly;
            private set => SetProperty(ref _myPostsOnly, value);
        }

        /// <summary>
        /// Read from preferences on every get, so the value only reaches bindings when they read it
        /// again.
        /// </summary>
        public bool IsDiagnosticsActive => _coreServices.Preferences.IsMapDiagnosticsActive;
        public bool IsDiagnosticsNoLocalCacheActive => false;

        public FAMapInitializationStatus InitializationStatus
        {
            get => _initializationStatus;
            private set => SetProperty(ref _initializationStatus, value);
        }

        public Coordinate SoutwestPointCurrentMapItems => _southwestPoint;
        public Coordinate NorthEastPointCurrentMapItems => _northEastPoint;

        public IMapTypeViewModelComponent MapTypeViewModelComponent { get; }
        public IMembershipLevelViewModelComponent MembershipLevelViewModelComponent { get; }

        public IMvxInteraction ClearMapItemsInteraction { get; }
        public IMvxInteraction<MapItem> DeleteMapItemInteraction { get; }
        public IMvxInteraction<MapItem> ToggleMapItemSelectionInteraction { get; }
        public IMvxInteraction<(Coordinate TopLeft, Coordinate BottomRight)> ZoomToRegionInteraction { get; }
        public IMvxInteraction EnableMapTilesInteraction { get; }
        public IMvxInteraction DisableMapTilesInteraction { get; }

        public IMvxCommand<MapTilesCoordinates> LoadTilesPointsCommand { get; }
        public IMvxCommand<bool> MapWillMoveCommand { get; }
        public IMvxCommand<MapMovement> MapMovedCommand { get; }
        public IMvxCommand<string> SelectMapItemCommand { get; }
        public IMvxCommand<MapClick> MapClickedCommand { get; }
        public IMvxCommand<MapClick> MapLongClickCommand { get; }
        public IMvxCommand ShowCurrentCoordinatesCommand { get; }
        public IMvxCommand MoveToRootLocationCommand { get; }
        public IMvxCommand EnsureInitializedCommand { get; }

        public MapRegion CurrentMapRegion { get; private set; }
        public Func<MapMovement, Task> OnMapMoved { get; set; }
        public Func<MapItem, Task> OnMapItemSelected { get; set; }

        public void Initialize(Func<MapDataSettings> mapDataSettingsProducer, CancellationToken aliveToken)
        {
            _mapDataSettingsProducer = mapDataSettingsProducer ?? _mapDataSettingsProducer;
            _aliveToken = aliveToken;
            // The membership badge component is bound to the same screen token.
            MembershipLevelViewModelComponent.Initialize(MembershipDiscoveryPlacements.VipMapBadge, aliveToken);
            // Settings are read before EnsureInitialized, so Layers and MyPostsOnly hold the
            // caller's values before the first camera position is set.
            RefreshFromSettings();
            EnsureInitialized();
        }

        public void ClearMapItems()
        {
            // Renewing first gives any later load a fresh token. Resetting the loader and the
            // tiles manager makes the next load treat every item as new again. The view is then
            // told to clear through ClearMapItemsInteraction.
            _loadTokenSource.Renew(_aliveToken);
            _mapDataLoader.Reset();
            _tilesManager.Reset();
            _southwestPoint = null;
            _northEastPoint = null;
            NewMapItems = Enumerable.Empty<MapItem>();
            ((ITMvxInteraction)ClearMapItemsInteraction).Raise();
        }

        public async Task ReloadMapItemsAsync()
        {
            // Clearing comes first, so the settings re-read below apply to a loader that has
            // forgotten the old items.
            ClearMapItems();
            RefreshFromSettings();
            if (CurrentMapRegion != null)
            {
                // This uses the token that ClearMapItems just renewed instead of renewing again.
                // Before the first camera move there is no region, so nothing loads.
                await LoadRegionAsync(CurrentMapRegion, _loadTokenSource.Token);
            }
        }

        private void RefreshFromSettings()
        {
            var settings = _mapDataSettingsProducer();
            // Null settings or null layers give an empty list. ToList copies the layers, so later
            // changes to the settings object do not reach Layers.
            Layers = settings?.Layers?.ToList() ?? new List<MapLayerType>();
            MyPostsOnly = settings?.MyPostsOnly ?? false;
        }

        private void EnsureInitialized()
        {
            // Initialization happens once. Status becomes Done even when no location is known, so
            // later calls do not try again to set a root position.
            if (InitializationStatus == FAMapInitializationStatus.Done)
            {
                return;
            }

            var myLocation = _locationService.GetLastKnownLocation(null);
            if (myLocation != null)
            {
                RootPosition = new MapRootPosition { Coordinates = myLocation, IsMyCurrentLocation = true };
                // ??= keeps a camera position that was already set, for example by MoveTo.
                // Otherwise the camera opens on the device location at zoom 12.
                MapPosition ??= new MapPosition { Coordinates = myLocation, Zoom = 12 };
            }

            InitializationStatus = FAMapInitializationStatus.Done;
        }

        private async Task MapMovedAsync(MapMovement movement)
        {
            // A null movement or region changes nothing, and OnMapMoved is not called.
            if (movement?.MapRegion == null)
            {
                return;
            }

            CurrentMapRegion = movement.MapRegion;
            // The bearing is carried over from the previous position, or is 0 when there was none.
            MapPosition = new MapPosition
            {
                Coordinates = movement.MapRegion.Center,
                Zoom = movement.Zoom,
                Bearing = MapPosition?.Bearing ?? 0
            };

            // Renew returns the token for this load. The load is awaited before OnMapMoved runs.
            await LoadRegionAsync(movement.MapRegion, _loadTokenSource.Renew(_aliveToken));

            if (OnMapMoved != null)
            {
                await OnMapMoved(movement);
            }
        }

        /// <summary>
        /// Only the pins not on the map yet are handed to the view; the loader remembers them so
        /// the next region adds just its own new ones.
        /// </summary>
        private async Task LoadRegionAsync(MapRegion region, CancellationToken cancellationToken)
        {
            // The device location is passed only when the root position is the device's current
            // location. Otherwise null is passed.
            var myLocation = RootPosition?.IsMyCurrentLocation == true ? RootPosition.Coordinates : null;
            var (newEntities, allEntities, _) = await _mapDataLoader.LoadMapItems(region, _mapDataSettingsProducer(), true, myLocation, cancellationToken);

            // A load that was cancelled or returned no new items leaves NewMapItems and the item
            // box as they were.
            if (cancellationToken.IsCancellationRequested || newEntities == null)
            {
                return;
            }

            _mapDataLoader.InsertOrUpdateEntities(newEntities);
            // The box spans every entity the loader reports. It falls back to only the new ones
            // when allEntities is null.
            UpdateItemsBox(allEntities ?? newEntities);
            // ToList makes a new list on each load. Lists compare by reference, so SetProperty
            // always raises a change, even when the contents repeat.
            NewMapItems = newEntities.ToList();
        }

        private void UpdateItemsBox(IList<MapItem> items)
        {
            // Items without coordinates do not count toward the box. When none have coordinates,
            // both corners become null.
            var coordinates = items.Where(i => i.Coordinates != null).Select(i => i.Coordinates).ToList();
            if (!coordinates.Any())
            {
                _southwestPoint = null;
                _northEastPoint = null;
                return;
            }

            // For example, items at (10, 20) and (12, 18) give a southwest corner of (10, 18) and
            // a northeast corner of (12, 20).
            _southwestPoint = new Coordinate(coordinates.Min(c => c.Latitude), coordinates.Min(c => c.Longitude));
            _northEastPoint = new Coordinate(coordinates.Max(c => c.Latitude), coordinates.Max(c => c.Longitude));
        }

        private async Task SelectMapItemAsync(string id)
        {
            var item = _mapDataLoader.GetEntityById(id);
            // When the id is unknown or selection is turned off, no interaction is raised and
            // OnMapItemSelected is not called.
            if (item == null || !CanSelectItems)
            {
                return;
            }

            ((ITMvxInteraction<MapItem>)ToggleMapItemSelectionInteraction).Raise(item);
            if (OnMapItemSelected != null)
            {
                await OnMapItemSelected(item);
            }
        }

        /// <summary>
        /// A tap near loaded clusters zooms in on the closest one, so its points spread out.
        /// </summary>
        private void MapClicked(MapClick mapClick)
        {
            // A tap without coordinates, or a tap while zooming is disabled, does nothing.
            if (mapClick?.Coordinates == null || !CanZoom)
            {
                return;
            }

            // Counting uses the tile points already loaded through LoadTilesPointsCommand.
            var result = _tilesManager.CountNearPoints(mapClick);
            if (result.ClustersCount == 0 || result.ClosestPoint == null)
            {
                return;
            }

            // The new zoom builds on the tap's own zoom, not on MapPosition. For example, a tap at
            // zoom 10 moves the camera to zoom 12 over the closest point, keeping the bearing.
            MapPosition = new MapPosition
            {
                Coordinates = result.ClosestPoint,
                Zoom = mapClick.Zoom + ClusterZoomStep,
                Bearing = MapPosition?.Bearing ?? 0
            };
        }

        public void MoveTo(Coordinate coordinates)
        {
            if (coordinates == null)
            {
                return;
            }

            // The current zoom is kept, or 12 when there is no position yet. The bearing is kept,
            // or 0.
            MapPosition = new MapPosition
            {
                Coordinates = coordinates,
                Zoom = MapPosition?.Zoom ?? 12,
                Bearing = MapPosition?.Bearing ?? 0
            };
        }

        private void MoveToRootLocation()
        {
            // Without a root position the coordinates are null and MoveTo returns without moving
            // the camera.
            MoveTo(RootPosition?.Coordinates);
        }
    }
}
