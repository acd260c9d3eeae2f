/*
 * Connects a platform map view (IFAMapView) to an IFAMapViewModelComponent. View-model values
 * arrive through MvvmCross bindings into property setters, which forward them to the map view.
 * Map-view events go back out as view-model commands and as the OnMapCreated, OnMapMoved and
 * OnMapBearingChanged callbacks. Work that needs a created map, such as adding markers and layers,
 * camera moves, zoom-to-region and selection toggles, is either queued or flagged until the view's
 * OnMapCreated fires, and then replayed. Markers are kept in one dictionary keyed by item id, so
 * selection, deletion and clearing all work against the same state.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Drawing;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Components.Map;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using Point = System.Drawing.Point;

namespace RenvaRex.Core.Utilities.Maps;

/// <summary>
/// Owns the wrapped map view. Dispose disposes it and sets the field to null, so any member that
/// reaches _faMapView without a null check will throw once the wrapper has been disposed.
/// </summary>
public class FAMapViewWrapper : IMvxBindingContextOwner, IDisposable
{
    /// <summary>
    /// When true, Trace writes its messages through the log's NativeInfo. Setting
    /// IsDiagnosticsActive to true turns this on, and nothing in this class turns it off again.
    /// </summary>
    public bool _trace = false;
#pragma warning disable MA0162
    public Action? OnMapCreated { get; set; }

    public Action<MapPosition>? OnMapMoved { get; set; }

    public Action<float>? OnMapBearingChanged { get; set; }

    public IMvxBindingContext BindingContext { get; set; } = null!;

    /// <summary>
    /// Receives the screen point of a newly selected pin. Only an explicit false result re-centres
    /// the map; a null delegate or a true result leaves the camera where it is.
    /// </summary>
    public Func<int, int, bool>? IsWithinSafeArea { get; set; } = null!;

    /// <summary>
    /// Each read wraps the live dictionary in a new read-only view rather than a copy, so later
    /// marker changes are visible through a reference that was taken earlier.
    /// </summary>
    public IDictionary<string, IMapMarker> MarkersByEntityId => new ReadOnlyDictionary<string, IMapMarker>(_markersByEntityId);

    public IEnumerable<MapItem> AllEntitiesCache => new ReadOnlyCollection<MapItem>(_allEntitiesCache);
#pragma warning restore MA0162

    /// <summary>
    /// Id of the marker currently drawn in its selected style. The toggle handler sets it, and the
    /// delete and clear handlers reset it, so it always names a key in _markersByEntityId or is
    /// null.
    /// </summary>
    public string? SelectedMapItemId { get; private set; }
    /// <summary>
    /// Gates MapView_OnMarkerClick. While false, marker taps are ignored completely.
    /// </summary>
    public bool CanSelectItems { get; set; }

    public bool MyPostsOnly
    {
        get => _myPostsOnly;
        // Forwards every assignment directly to the view, whether or not the map has been created
        // yet.
        set
        {
            _myPostsOnly = value;
            _faMapView.SetMyPostsOnly(value);
        }
    }

    /// <summary>
    /// Every item received through NewMapItems, kept in arrival order. It is used to rebuild a
    /// marker's unselected definition after a selection is undone. AddRange does not remove
    /// duplicates, and FirstOrDefault returns the earliest match.
    /// </summary>
    private List<MapItem> _allEntitiesCache = [];
    private IFAMapView _faMapView;
    private ILog _log;
    private IUserInteraction _userInteraction;
    private IMvxMainThreadAsyncDispatcher _dispatcher;

    /// <summary>
    /// Markers keyed by item id. Writes go through the indexer, so an id that arrives again
    /// overwrites the existing dictionary entry.
    /// </summary>
    private Dictionary<string, IMapMarker> _markersByEntityId = [];

    private ZoomSettings? _zoomSettings;
    private TilesSettings? _tilesSettings;
    private MapRootPosition? _rootPosition;
    private MapPosition? _mapPosition;
    private bool _canEditCurrentLocationCoordinates;
    private bool _canShowCurrentLocationCoordinates;
    private MapType _mapType;

    private float? _minZoom;
    private float? _maxZoom;
    private bool _isCoordinatesVisible = true;

    /// <summary>
    /// Items that arrived before the map existed, already in reversed order. They are flushed once
    /// in MapView_OnMapCreated and then replaced with an empty list.
    /// </summary>
    private List<MapItem> _markerToAddWhenMapCreated = [];
    /// <summary>
    /// The first real camera move calls MoveCamera with false as its second argument. Pressing
    /// either zoom button also clears this flag.
    /// </summary>
    private bool _isFirstMapMove = true;
    private float _zoom;
    private bool _canZoom;

    private bool _shouldAdvertiseVip;
    private string? _selectedMarkerByEntityId = null;
    private IMapMarker? _rootLocationMarker = null;
    private IEnumerable<MapItem>? _newEntities;
    private bool _isUserMovement;
    /// <summary>
    /// This flag and the next one are one-shot markers. The next MapView_OnMapWillMove reads them
    /// and then resets them, so the following camera move counts as user-driven.
    /// </summary>
    private bool _wasZoomPressed;
    private bool _wasRootLocationPressed;
    /// <summary>
    /// Set after a safe-area correction has changed the minimum zoom. The next camera idle restores
    /// the minimum zoom and clears this flag.
    /// </summary>
    private bool _mapMoveIsFromSafeAreaValidation;
    private List<IMapLayer> _layerOverlays = [];
    /// <summary>
    /// Closures that need a created map. They run in insertion order inside MapView_OnMapCreated,
    /// each in its own try block, and then the list is cleared.
    /// </summary>
    private List<Action> _pendingOnCreateActions = [];
    private MapItem? _selectedEntity;
    private bool _showRootLocationNavigator;

    private IFAMapViewModelComponent? _mapViewModelComponent;
    private string? _positionAsString;
    private MapType _nextMapTypeImage;
    private bool _showMapTypeSelector;
    private bool _needsToAddMarkerWhenMapCreated;
    private bool _needsToAddLayersWhenMapCreated;
    private bool _isDiagnosticsActive;
    private bool _isDiagnosticsActiveNoLocalCache;
    private bool _myPostsOnly;
    private MapRegion _mapRegion = null!;
    private bool _canAdvertise;
    private bool _canSelectPins;
    private IEnumerable<MapLayerType>? _layers;
    /// <summary>
    /// Set only by this wrapper's OnMapCreated handler. OnZoomToRegionInteraction checks this flag;
    /// the other deferred paths ask _faMapView.WasMapCreated instead.
    /// </summary>
    private bool _isMapCreated;
    private FAMapInitializationStatus _status;
    private Heading? _heading;
    private bool _shouldFollowHeading;
    /// <summary>
    /// Latest heading that arrived while a bearing change was still running. A newer heading
    /// overwrites it, and it is applied at the next camera idle.
    /// </summary>
    private Heading? _pendingBearingChange;
    private bool _hasBearingChangeInProgres;

    private IMvxInteraction? _clearMapInteraction;
    private IMvxInteraction<MapItem>? _deleteMapItemInteraction;
    private IMvxInteraction<MapType>? _changeMapTypeInteraction;
    private IDisposable? _subscriptionToggleMapItemsSelectionInteraction;
    private IMvxInteraction<MapItem>? _toggleMapItemsSelectionInteraction;
    private IMvxInteraction<(Coordinate TopLeft, Coordinate BottomRight)>? _zoomToRegionInteraction;

    /// <summary>
    /// When the component goes from non-null to null, the old component's map items are cleared
    /// before all bindings are removed. Assigning DataContext is what gives the delayed bindings
    /// from the constructor their source.
    /// </summary>
    [MvxSetToNullAfterBinding]
    public IFAMapViewModelComponent? MapViewModelComponent
    {
        get => _mapViewModelComponent;
        set
        {
            if (_mapViewModelComponent != null && value == null)
            {
                _mapViewModelComponent.ClearMapItems();
                BindingContext?.ClearAllBindings();
            }

            _mapViewModelComponent = value;

            if (BindingContext != null)
                BindingContext.DataContext = value!;
        }
    }

    public ZoomSettings? ZoomSettings
    {
        get => _zoomSettings;
        set
        {
            _zoomSettings = value;

            // A null value is stored but not forwarded, so the view keeps whatever zoom settings
            // it was given last.
            if (_zoomSettings == null)
                return;

            _faMapView.SetZoomSettings(_zoomSettings);
        }
    }

    public TilesSettings? TilesSettings
    {
        get => _tilesSettings;
        set
        {
            _tilesSettings = value;

            if (_tilesSettings == null)
                return;

            _faMapView.SetTilesSettings(_tilesSettings);

            // Layers cannot be drawn without tiles settings. If the Layers setter deferred them
            // and the map already exists, they are drawn here.
            if (_needsToAddLayersWhenMapCreated && _faMapView.WasMapCreated)
            {
                _needsToAddLayersWhenMapCreated = false;
                AddLayers(_layers);
            }
        }
    }

    public IEnumerable<MapLayerType>? Layers
    {
        get => _layers;
        set
        {
            // Counts match and the sequences are equal in order, so nothing needs redrawing. The
            // same layers in a different order count as a change. Null to null does not return
            // early, but AddLayers(null) then draws nothing.
            if(_layers?.Count() == value?.Count() 
               && _layers != null 
               && value != null 
               && _layers.SequenceEqual(value))
            {
                return;
            }
            
            // Every overlay that was drawn is removed before the new set is stored.
            foreach (var layerOverlay in _layerOverlays)
                layerOverlay.Remove();
            
            _layers = value;

            // Drawing is deferred until both a created map and tiles settings are present.
            // Whichever of MapView_OnMapCreated or the TilesSettings setter sees both conditions
            // first draws the layers.
            if (!_faMapView.WasMapCreated || _tilesSettings == null)
            {
                _needsToAddLayersWhenMapCreated = true;
                return;
            }

            AddLayers(_layers);
        }
    }
    
    public MapRootPosition? RootPosition
    {
        get => _rootPosition;
        set
        {
            _rootPosition = value;

            if (_rootPosition == null)
                return;

            // For the device's own location, the existing MyLocationMarker is moved only when it
            // exists and either has no coordinates yet, is visible, or the new coordinate is on
            // screen. Otherwise a fresh pin replaces any previous root pin.
            if (_rootPosition.IsMyCurrentLocation)
            {
                if (_faMapView.MyLocationMarker != null && (_faMapView.MyLocationMarker.Coordinates == null || _faMapView.MyLocationMarker.IsVisible ||
                    _faMapView.IsCoordinateVisible(_rootPosition.Coordinates)))
                    _faMapView.MyLocationMarker.Coordinates = _rootPosition.Coordinates;
            }
            else
            {
                if (_rootLocationMarker != null)
                    _rootLocationMarker.Remove();

                var markerDefinition = new PinMarkerDefinition { Position = _rootPosition.Coordinates };
                _rootLocationMarker = _faMapView.AddMarker(markerDefinition);
            }
        }
    }
    
    public MapPosition? MapPosition
    {
        get => _mapPosition;
        set
        {
            // The camera only moves when the value differs from the stored one. The camera-idle
            // handler writes _mapPosition directly, so a bound value equal to where the camera
            // came to rest does not move the camera again.
            if (_mapPosition == null || !_mapPosition.Equals(value))
            {
                _mapPosition = value;
                TryMoveMap(_mapPosition);
            }
        }
    }

    /// <summary>
    /// Every map type change removes the drawn overlays and then adds the current Layers again.
    /// </summary>
    public MapType MapType
    {
        get => _mapType;
        set
        {
            _mapType = value;
            
            // Takes a snapshot of the list before removing overlays and then clears it, so
            // afterwards the list holds only the overlays that AddLayers adds next. This setter
            // runs immediately, with no deferral until the map is created.
            _layerOverlays?.ToList()?.ForEach(l => l.Remove());
            _layerOverlays?.Clear();

            _faMapView.SetMapType(_mapType);
            AddLayers(_layers);
        }
    }

    public Heading? Heading
    {
        get => _heading;
        // Without heading-following, only the location marker's heading changes; this path assumes
        // MyLocationMarker is non-null. With following on, one map rotation runs at a time. For
        // example, headings 10, 20 and 30 arriving before the camera goes idle apply 10, keep 30
        // as pending and drop 20.
        set
        {
            _heading = value;

            if (_heading == null)
                return;

            if (!ShouldFollowHeading)
            {
                _faMapView.MyLocationMarker.Heading = value;
                return;
            }

            if (_hasBearingChangeInProgres)
            {
                _pendingBearingChange = _heading;
                return;
            }

            _hasBearingChangeInProgres = true;
            _faMapView.SetMapBearing((float)_heading.Value);
        }
    }

    /// <summary>
    /// Turning following on before any heading has arrived leaves the bearing until the first
    /// Heading sets it.
    /// </summary>
    public bool ShouldFollowHeading
    {
        get => _shouldFollowHeading;
        set
        {
            _shouldFollowHeading = value;

            // The map itself rotates while following, so the marker's own rotation is reset to 0.
            // The latest known heading is applied at once. Turning following off leaves the map's
            // bearing as it is; ResetBearing sets it back to 0.
            if (_shouldFollowHeading)
            {
                _faMapView.MyLocationMarker.Rotation = 0;
                if (_heading != null)
                    _faMapView.SetMapBearing((float)_heading.Value);
            }
        }
    }

    public bool CanZoom
    {
        get => _canZoom;
        set
        {
            _canZoom = value;
            _faMapView.SetCanZoom(value);
        }
    }

    public bool ShouldAdvertiseVip
    {
        get => _shouldAdvertiseVip;
        set
        {
            _shouldAdvertiseVip = value;
            _faMapView.SetShouldAdvertieseVip(value);
        }
    }

    /// <summary>
    /// Only stores the value. Nothing here forwards it to the view, and the camera-idle handler
    /// reads _faMapView.Zoom instead.
    /// </summary>
    public float Zoom
    {
        get => _zoom;
        set => _zoom = value;
    }

    public float? MinZoom
    {
        get => _minZoom;
        set
        {
            _minZoom = value;
            
            // A null value is stored but not sent, so the view keeps its previous minimum zoom.
            // MaxZoom follows the same rule.
            if (value != null)
            {
                _faMapView?.SetMinZoom(_minZoom);
            }
        }
    }

    public float? MaxZoom
    {
        get => _maxZoom;
        set
        {
            _maxZoom = value;
            
            if (value != null)
            {
                _faMapView?.SetMaxZoom(_maxZoom);
            }
        }
    }

    public bool CanEditCurrentLocationCoordinates
    {
        get => _canEditCurrentLocationCoordinates;
        set
        {
            _canEditCurrentLocationCoordinates = value;
            _faMapView.SetCanEditCurrentLocationCoordinates(value);
        }
    }

    public bool CanShowCurrentLocationCoordinates
    {
        get => _canShowCurrentLocationCoordinates;
        set
        {
            _canShowCurrentLocationCoordinates = value;
            _faMapView.SetCanShowCurrentLocationCoordinates(value);
        }
    }

    public string? PositionAsString
    {
        get => _positionAsString;
        set
        {
            _positionAsString = value;
            // Null is passed to the view as well; the ! only silences the compiler warning.
            _faMapView.SetCurrentLocationCoordinatesString(value!);
        }
    }

    public MapType NextMapTypeImage
    {
        get => _nextMapTypeImage;
        set
        {
            _nextMapTypeImage = value;
            _faMapView.SetNextMapType(value);
        }
    }

    public IMvxInteraction? ClearMapInteraction
    {
        get => _clearMapInteraction;
        set
        {
            // Detaches from the old interaction before attaching to the new one, so a rebind never
            // calls the handler twice. The new value must be non-null, because the subscription
            // dereferences it. The three interaction setters below follow the same pattern.
            if (_clearMapInteraction != null)
                _clearMapInteraction.Requested -=
                    OnClearMapInteraction;

            _clearMapInteraction = value;
            _clearMapInteraction!.Requested += OnClearMapInteraction;
        }
    }

    public IMvxInteraction<MapType>? ChangeMapTypeInteraction
    {
        get => _changeMapTypeInteraction;
        set
        {
            if (_changeMapTypeInteraction != null)
                _changeMapTypeInteraction.Requested -= OnChangeMapTypeInteraction;

            _changeMapTypeInteraction = value;
            _changeMapTypeInteraction!.Requested += OnChangeMapTypeInteraction;
        }
    }

    public IMvxInteraction<MapItem>? DeleteMapItemInteraction
    {
        get => _deleteMapItemInteraction;
        set
        {
            if (_deleteMapItemInteraction != null)
                _deleteMapItemInteraction.Requested -= OnDeleteMapItemInteraction;

            _deleteMapItemInteraction = value;
            _deleteMapItemInteraction!.Requested += OnDeleteMapItemInteraction;
        }
    }

    public IMvxInteraction<MapItem>? ToggleMapItemsSelectionInteraction
    {
        get => _toggleMapItemsSelectionInteraction;
        set
        {
            // This interaction uses an MvvmCross weak subscription, so it is released by disposing
            // the returned token rather than by unsubscribing from an event.
            _subscriptionToggleMapItemsSelectionInteraction?.Dispose();
            _subscriptionToggleMapItemsSelectionInteraction = null;

            _toggleMapItemsSelectionInteraction = value;

            if (_toggleMapItemsSelectionInteraction != null)
            {
                _subscriptionToggleMapItemsSelectionInteraction =
                    _toggleMapItemsSelectionInteraction.WeakSubscribe(OnToggleMapItemsSelection);
            }
        }
    }

    public IMvxInteraction<(Coordinate TopLeft, Coordinate BottomRight)>? ZoomToRegionInteraction
    {
        get => _zoomToRegionInteraction;
        set
        {
            if (_zoomToRegionInteraction != null)
                _zoomToRegionInteraction.Requested -= OnZoomToRegionInteraction;

            _zoomToRegionInteraction = value;
            _zoomToRegionInteraction!.Requested += OnZoomToRegionInteraction;
        }
    }

    public IEnumerable<MapItem>? NewMapItems
    {
        get => _newEntities;
        set
        {
            // Null is ignored. Each non-null batch is appended to what is already there and never
            // replaces the existing markers.
            if (value == null)
                return;

            // Markers are added from the last item of the batch to the first, while the cache
            // keeps the original order.
            _newEntities = value.Reverse();
            _allEntitiesCache.AddRange(value);
            
            if (!_faMapView.WasMapCreated)
            {
                _markerToAddWhenMapCreated.AddRange(_newEntities);
                _needsToAddMarkerWhenMapCreated = true;
                return;
            }

            AddNewEntities(_newEntities);
        }
    }

    public bool ShowRootLocationNavigator
    {
        get => _showRootLocationNavigator;
        set
        {
            _showRootLocationNavigator = value;
            _faMapView.SetShowRootLocationNavigator(value);
        }
    }

    public bool IsCoordinatesVisible
    {
        get => _isCoordinatesVisible;
        set
        {
            _isCoordinatesVisible = value;
            _faMapView.SetIsCurrentCoordinatesVisible(value);
        }
    }
    
    public bool ShowMapTypeSelector
    {
        get => _showMapTypeSelector;
        set
        {
            _showMapTypeSelector = value;
            _faMapView.SetShowMapTypeSelector(value);
        }
    }

    public bool IsDiagnosticsActive
    {
        get => _isDiagnosticsActive;
        set
        {
            _isDiagnosticsActive = value;

            // Turning diagnostics on also enables Trace output. Turning it off leaves _trace as it
            // was.
            if (value)
            {
                _trace = true;
            }

            _faMapView.SetIsDiagnosticsActive(value);
        }
    }
    
    public bool IsDiagnosticsNoLocalCacheActive
    {
        get => _isDiagnosticsActiveNoLocalCache;
        set
        {
            _isDiagnosticsActiveNoLocalCache = value;
            _faMapView.SetIsDiagnosticsNoLocalCacheActive(value);
        }
    }
    
    public bool CanAdvertise
    {
        get => _canAdvertise;
        set
        {
            _canAdvertise = value;
            _faMapView.SetCanAdvertise(value);
        }
    }

    public FAMapInitializationStatus Status
    {
        get => _status;
        set
        {
            _status = value;
            // The null-conditional call means setting the status after disposal does not reach the
            // view.
            _faMapView?.SetStatus(_status);
        }
    }

    /// <summary>
    /// Subscribes fifteen view events and resolves its services from the Mvx IoC provider, so the
    /// container must be populated before a wrapper is created.
    /// </summary>
    public FAMapViewWrapper(IFAMapView faMapView)
    {
        _faMapView = faMapView;
        _faMapView.OnIdleAtCameraPosition += MapView_OnIdleAtCameraPosition;
        _faMapView.OnBearingChanged += MapView_OnMapBearingChanged;
        _faMapView.OnMapClick += MapView_OnMapClick;
        _faMapView.OnMapLongClick += MapView_OnMapLongClick;
        _faMapView.OnMarkerClick += MapView_OnMarkerClick;
        _faMapView.OnRootLocationClick += MapView_OnRootLocationClick;
        _faMapView.OnZoomInClick += MapView_OnZoomInClick;
        _faMapView.OnZoomOutClick += MapView_OnZoomOutClick;
        _faMapView.OnMapWillMove += MapView_OnMapWillMove;
        _faMapView.OnCurrentCoordinatesViewClick += MapView_OnCurrentCoordinatesViewClick;
        _faMapView.OnNextMapTypeClick += MapView_OnNextMapTypeClick;
        _faMapView.OnMapCreated += MapView_OnMapCreated;
        _faMapView.OnTileLoaded += MapView_OnTileLoaded;
        _faMapView.OnVipBadgeClick += MapView_NavigateToUpgradeOverview;
        _faMapView.OnRetryInitialization += MapView_RetryInitialization;

        _log = Mvx.IoCProvider.Resolve<ILog>();
        _userInteraction = Mvx.IoCProvider.Resolve<IUserInteraction>();
        _dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
        BindingContext = Mvx.IoCProvider.Resolve<IMvxBindingContext>();

        // The bindings declared here take effect once the binding context gets a data context,
        // which happens through the MapViewModelComponent setter.
        BindingContext.DelayBind(() =>
        {
            var set = this.CreateBindingSet<FAMapViewWrapper, IFAMapViewModelComponent>();

            set.Bind(this).For(v => v.MapPosition).To(vm => vm.MapPosition).OneWay();
            set.Bind(this).For(v => v.RootPosition).To(vm => vm.RootPosition).OneWay();
            set.Bind(this).For(c => c.CanEditCurrentLocationCoordinates).To(vm => vm.CanEditCurrentLocationCoordinates).OneWay();
            set.Bind(this).For(c => c.CanShowCurrentLocationCoordinates).To(vm => vm.CanShowCurrentLocationCoordinates).OneWay();
            
            set.Bind(this).For(v => v.MapType).To(vm => vm.MapTypeViewModelComponent!.MapType).OneWay();
            set.Bind(this).For(c => c.ChangeMapTypeInteraction).To(vm => vm.MapTypeViewModelComponent.ChangeMapTypeInteraction).OneWay();
            set.Bind(this).For(c => c.ClearMapInteraction).To(vm => vm.ClearMapItemsInteraction).OneWay();
            set.Bind(this).For(c => c.DeleteMapItemInteraction).To(vm => vm.DeleteMapItemInteraction).OneWay();
            set.Bind(this).For(c => c.ZoomToRegionInteraction).To(vm => vm.ZoomToRegionInteraction).OneWay();
            set.Bind(this).For(c => c.Heading).To(vm => vm.Heading).OneWay();
            set.Bind(this).For(c => c.NewMapItems).To(vm => vm.NewMapItems).OneWay();
            set.Bind(this).For(v => v.CanZoom).To(vm => vm.CanZoom);
            set.Bind(this).For(v => v.ShouldAdvertiseVip).To(vm => vm.MembershipLevelViewModelComponent.ShouldAdvertiseVip);
            set.Bind(this).For(c => c.MinZoom).To(vm => vm.MinZoom).OneWay();
            set.Bind(this).For(c => c.MaxZoom).To(vm => vm.MaxZoom).OneWay();
            set.Bind(this).For(v => v.ToggleMapItemsSelectionInteraction).To(vm => vm.ToggleMapItemSelectionInteraction);
            set.Bind(this).For(c => c.ZoomSettings).To(vm => vm.ZoomSettings).OneWay();
            set.Bind(this).For(c => c.TilesSettings).To(vm => vm.TilesSettings).OneWay();
            set.Bind(this).For(c => c.ShowRootLocationNavigator).To(vm => vm.ShowRootLocationAvailableNavigator).OneWay();
            set.Bind(this).For(v => v.PositionAsString).To(vm => vm.PositionAsString).OneWay();
            set.Bind(this).For(v => v.NextMapTypeImage).To(vm => vm.MapTypeViewModelComponent!.NextMapType).OneWay();
            set.Bind(this).For(v => v.ShowMapTypeSelector).To(vm => vm.ShowMapTypeSelector).OneWay();
            set.Bind(this).For(v => v.IsDiagnosticsActive).To(vm => vm.IsDiagnosticsActive).OneWay();
            set.Bind(this).For(v => v.IsDiagnosticsNoLocalCacheActive).To(vm => vm.IsDiagnosticsNoLocalCacheActive).OneWay();
            set.Bind(this).For(v => v.MyPostsOnly).To(vm => vm.MyPostsOnly).OneWay();
            set.Bind(this).For(v => v.CanSelectItems).To(vm => vm.CanSelectItems).OneWay();
            set.Bind(this).For(v => v.Layers).To(vm => vm.Layers).OneWay();
            set.Bind(this).For(v => v.Status).To(vm => vm.InitializationStatus).OneWay();
            set.Bind(this).For(v => v.ShouldFollowHeading).To(vm => vm.ShouldFollowHeading).OneWay();
            
            // Each InteractionBinder turns a view-model interaction into a call on the given
            // callback, switching the map's tiles on or off.
            set.Bind(new InteractionBinder(EnableMapTiles)).For(v => v.Interaction).To(vm => vm.EnableMapTilesInteraction).OneWay();
            set.Bind(new InteractionBinder(DisableMapTiles)).For(v => v.Interaction).To(vm => vm.DisableMapTilesInteraction).OneWay();
            set.Apply();
        });
    }
    
    public void ExpandVipBadge()
    {
        _faMapView.ExpandVipBadge();
    }

    public void CollapseVipBadge()
    {
        _faMapView.CollapseVipBadge();
    }

    public void ToggleMapControls(bool visible)
    {
        _faMapView.ToggleMapControls(visible);
    }

    public int MarkersCount() => _markersByEntityId.Count;

    /// <summary>
    /// Sets the map bearing to 0, which points north up.
    /// </summary>
    public void ResetBearing()
    {
        _faMapView.SetMapBearing(0);
    }

    /// <summary>
    /// Passes the loaded tile's zoom, x and y to the view model as MapTilesCoordinates, with the
    /// zoom stored as Z. Failures are logged without showing an alert to the user.
    /// </summary>
    private void MapView_OnTileLoaded(int zoom, int x, int y)
    {
        try
        {
            MapViewModelComponent!.LoadTilesPointsCommand.ExecuteIfPossible(new MapTilesCoordinates
            {
                X = x,
                Y = y,
                Z = zoom
            });

            Trace($"Loaded tile for zoom {zoom} and with x {x} and y {y}");
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
        }
    }

    /// <summary>
    /// Order matters here. The created flag and the external callback come first, then queued
    /// markers, then deferred layers, then pending actions. Layers stay pending if tiles settings
    /// are still missing, and the TilesSettings setter completes them later.
    /// </summary>
    private void MapView_OnMapCreated()
    {
        _isMapCreated = true;
        OnMapCreated?.Invoke();

        if (_needsToAddMarkerWhenMapCreated)
        {
            AddNewEntities(_markerToAddWhenMapCreated);
            _markerToAddWhenMapCreated = [];
            _needsToAddMarkerWhenMapCreated = false;
        }
        
        if (_needsToAddLayersWhenMapCreated && _tilesSettings != null)
        {
            AddLayers(_layers);
            _needsToAddLayersWhenMapCreated = false;
        }

        // Each action is isolated in its own try block, so one failing replay does not stop the
        // ones after it.
        foreach (var action in _pendingOnCreateActions)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
            }
        }

        _pendingOnCreateActions.Clear();
    }

    private void MapView_OnNextMapTypeClick()
    {
        MapViewModelComponent!.MapTypeViewModelComponent.NextMapTypeCommand.ExecuteIfPossible();
    }

    private void MapView_OnCurrentCoordinatesViewClick()
    {
        MapViewModelComponent!.ShowCurrentCoordinatesCommand.ExecuteIfPossible();
    }

    private void MapView_NavigateToUpgradeOverview()
    {
        // Passes a tuple whose first element is null and whose second is the VipMapBadge placement
        // as the command parameter.
        MapViewModelComponent?.MembershipLevelViewModelComponent?.NavigateToUpgradeOverviewCommand?.Execute((null, MembershipDiscoveryPlacements.VipMapBadge));
    }

    private void MapView_RetryInitialization(object? sender, EventArgs args)
    {
        MapViewModelComponent?.EnsureInitializedCommand?.ExecuteIfPossible();
    }

    /// <summary>
    /// Zoom button taps cancel the special handling of the first move. They also make the next
    /// OnMapWillMove report a user movement even when the view says the move was not a gesture.
    /// </summary>
    private void MapView_OnZoomOutClick()
    {
        _isFirstMapMove = false;
        _wasZoomPressed = true;
    }

    private void MapView_OnZoomInClick()
    {
        _isFirstMapMove = false;
        _wasZoomPressed = true;
    }

    private void MapView_OnRootLocationClick()
    {
        try
        {
            // The flag is set before the command runs, so the camera move the command triggers is
            // counted as user movement.
            _wasRootLocationPressed = true;
            MapViewModelComponent!.MoveToRootLocationCommand.ExecuteIfPossible();
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void MapView_OnMapWillMove(bool gesture)
    {
        try
        {
            Trace("OnMapWillMove");

            // For example, after a zoom tap the view reports gesture as false, yet this still
            // yields true. Both flags are reset on every call, so they only affect one move.
            _isUserMovement = gesture || _wasZoomPressed || _wasRootLocationPressed;
            _wasZoomPressed = false;
            _wasRootLocationPressed = false;

            MapViewModelComponent!.MapWillMoveCommand?.ExecuteIfPossible(_isUserMovement);
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void OnClearMapInteraction(object? sender, EventArgs e)
    {
        try
        {
            // Does nothing before the map exists or when no markers are drawn; in that case the
            // item cache is also left as it is. The root pin and the layer overlays are not
            // touched.
            if (_faMapView.WasMapCreated && _markersByEntityId.Any())
            {
                foreach (var marker in _markersByEntityId.Values)
                    marker.Remove();

                _markersByEntityId.Clear();
                _allEntitiesCache.Clear();
                SelectedMapItemId = null;
            }
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void OnChangeMapTypeInteraction(object? sender, MvxValueEventArgs<MapType> e)
    {
        MapType = e.Value;
    }

    /// <summary>
    /// Undoes any current selection first, then selects the new item. Re-selecting the same id
    /// restores it and immediately selects it again, so it stays selected; only a null value just
    /// deselects. Before the map exists, the whole call is queued and replayed with the same
    /// arguments.
    /// </summary>
    private void OnToggleMapItemsSelection(object? sender, MvxValueEventArgs<MapItem> e)
    {
        try
        {
            if (!_faMapView.WasMapCreated)
            {
                _pendingOnCreateActions.Add(() => OnToggleMapItemsSelection(sender, e));
                return;
            }

            if (!string.IsNullOrEmpty(SelectedMapItemId))
            {
                // The delete and clear handlers reset SelectedMapItemId whenever its marker goes
                // away, which keeps this indexer lookup valid.
                _markersByEntityId[SelectedMapItemId].Remove();
                _markersByEntityId.Remove(SelectedMapItemId);
                var entityToRestore = _allEntitiesCache.FirstOrDefault(k => k.Id == SelectedMapItemId);

                if (entityToRestore != null)
                {
                    // The restored marker gets its normal type-based z-index and post count taken
                    // from the cached item.
                    var markerDefinition = new PinMarkerDefinition
                    {
                        Id = entityToRestore!.Id,
                        Type = entityToRestore.Type,
                        Position = entityToRestore.Coordinates,
                        ZIndex = GetZIndexByType(entityToRestore.Type),
                        PostsCount = entityToRestore.PostCount
                    };

                    var marker = _faMapView.AddMarker(markerDefinition);
                    _markersByEntityId[markerDefinition.Id] = marker;
                }

                SelectedMapItemId = null;
            }

            if (e.Value == null)
                return;
            
            IMapMarker? marker1 = null;

            if (_markersByEntityId.ContainsKey(e.Value.Id))
            {
                _markersByEntityId[e.Value.Id].Remove();
                _markersByEntityId.Remove(e.Value.Id);
                var entity = _allEntitiesCache.FirstOrDefault(i => i.Id == e.Value.Id);

                // The selected pin uses a z-index of 1000, above every type-based index (the
                // highest is 7), and carries no Type.
                var pinMarkerDefinitionSelected = new PinMarkerDefinition
                {
                    Id = e.Value.Id,
                    Position = e.Value.Coordinates,
                    ZIndex = 1000,
                    IsSelected = true,
                    PostsCount = entity?.PostCount ?? 0,
                };

                marker1 = _faMapView.AddMarker(pinMarkerDefinitionSelected);
                _markersByEntityId[pinMarkerDefinitionSelected.Id] = marker1;
                SelectedMapItemId = e.Value.Id;
            }

            // No marker is drawn when the id is not in the dictionary. Nothing gets selected then,
            // and the camera is not moved.
            if (marker1 == null)
                return;

            MoveIfPinIsOutsideSafeArea(marker1);
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void OnDeleteMapItemInteraction(object? sender, MvxValueEventArgs<MapItem> e)
    {
        // Unknown ids are ignored. A known id loses its marker, its cache entry and, if it was
        // selected, the selection.
        if (_markersByEntityId.ContainsKey(e.Value.Id))
        {
            _markersByEntityId[e.Value.Id].Remove();
            _markersByEntityId.Remove(e.Value.Id);
            _allEntitiesCache.RemoveSingleOrDefault(i => i.Id == e.Value.Id);

            if (SelectedMapItemId == e.Value.Id)
                SelectedMapItemId = null;
        }
    }

    private void OnZoomToRegionInteraction(object? sender,
        MvxValueEventArgs<(Coordinate TopLeft, Coordinate BottomRight)> e)
    {
        // Fits the map to the given corners with a padding argument of 80. Before creation the
        // same call is queued; this check uses _isMapCreated.
        if (_isMapCreated)
            _faMapView.FitBounds(e.Value.TopLeft.Latitude, e.Value.TopLeft.Longitude, e.Value.BottomRight.Latitude,
                e.Value.BottomRight.Longitude, 80);
        else
            _pendingOnCreateActions.Add(() =>
                _faMapView.FitBounds(e.Value.TopLeft.Latitude, e.Value.TopLeft.Longitude, e.Value.BottomRight.Latitude,
                    e.Value.BottomRight.Longitude, 80));
    }

    private void MapView_OnIdleAtCameraPosition(MapRegion mapRegion)
    {
        try
        {
            // A queued heading is applied and the in-progress flag stays true, so the idle that
            // follows that rotation is what releases the flag or applies the next queued heading.
            if (_pendingBearingChange != null)
            {
                _faMapView.SetMapBearing((float)_pendingBearingChange.Value);
                _pendingBearingChange = null;
            }
            else
            {
                _hasBearingChangeInProgres = false;
            }
            
            // Saved for CreateMapClick, which needs the last idle region to work out the touch
            // radius.
            _mapRegion = mapRegion;

            if (MapViewModelComponent == null)
            {
                _log.Error("OnIdleAtCameraPosition called with MapViewModelComponent in null");
                return;
            }
            
            if(!ShouldFollowHeading)
                _faMapView.MyLocationMarker?.ChangeMarkerRotationIfNeed();

            if (_mapMoveIsFromSafeAreaValidation)
            {
                _mapMoveIsFromSafeAreaValidation = false;
                // Restores the minimum zoom that the safe-area correction raised, falling back to
                // 1000 when MinZoom is null.
                _faMapView.SetMinZoom((MinZoom ?? 1000));
            }

            // Without a MapMovedCommand, the method returns before _mapPosition is updated and
            // before OnMapMoved is raised.
            if (MapViewModelComponent.MapMovedCommand == null)
                return;

            var movement = new MapMovement
            {
                MapRegion = mapRegion,
                Zoom = _faMapView.Zoom
            };

            // Written straight to the field rather than through the setter, so recording where the
            // camera stopped does not trigger another move.
            _mapPosition = new MapPosition
            {
                Coordinates = movement.MapRegion.Center,
                Zoom = movement.Zoom
            };
            
            Trace($"OnCameraIdle {_mapPosition.Coordinates.Latitude} {_mapPosition.Coordinates.Longitude} {_faMapView.Zoom}"); 

            MapViewModelComponent.MapMovedCommand.ExecuteIfPossible(movement);
            OnMapMoved?.Invoke(_mapPosition);
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void MapView_OnMapBearingChanged(float bearing)
    {
        OnMapBearingChanged?.Invoke(bearing);
    }

    private void MapView_OnMarkerClick(string? markerId)
    {
        try
        {
            // With selection disabled, even taps on markers without an id are ignored.
            if (!CanSelectItems)
                return;

            // A tap on a marker with no id zooms the map in rather than selecting anything.
            if (string.IsNullOrEmpty(markerId))
            {
                _faMapView.ZoomIn();
                return;
            }

            MapViewModelComponent!.SelectMapItemCommand?.ExecuteIfPossible(markerId);
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void MapView_OnMapClick(Coordinate coordinate)
    {
        try
        {
            var mapClick = CreateMapClick(coordinate);
            MapViewModelComponent!.MapClickedCommand?.ExecuteIfPossible(mapClick);
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    private void MapView_OnMapLongClick(Coordinate coordinate)
    {
        try
        {
            var mapClick = CreateMapClick(coordinate);
            MapViewModelComponent!.MapLongClickCommand?.ExecuteIfPossible(mapClick);
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    /// <summary>
    /// Works out how far a finger reaches on the map. The top edge of the last idle region is
    /// measured with DistanceTo and scaled by TouchAreaSize over the visible width in DiP. For
    /// example, width 0.5, TouchAreaSize 44 and DPminX 400 give 0.055. The camera must have gone
    /// idle at least once so that _mapRegion is set.
    /// </summary>
    private MapClick CreateMapClick(Coordinate coordinate)
    {
        var visibleRegionInDiP = _faMapView.GetVisibleRegionInDiP();
        var screenWidthDpInDegrees = new Coordinate
        {
            Latitude = _mapRegion.Lat1,
            Longitude = _mapRegion.Long1,
        }.DistanceTo(_mapRegion.Lat1, _mapRegion.Long2);
        var touchSizeInDegrees = (_faMapView.TouchAreaSize * screenWidthDpInDegrees) / visibleRegionInDiP.DPminX;
        var mapClick = new MapClick
        {
            TouchAreaRadio = (float)touchSizeInDegrees,
            Coordinates = coordinate,
            Zoom = _faMapView.Zoom,
        };
        return mapClick;
    }

    private void AddNewEntities(IEnumerable<MapItem>? newEntities)
    {
        if (newEntities == null || !newEntities.Any())
            return;

        foreach (var entity in newEntities)
        {
            // An item without an id gets a fresh GUID as its key, so it still gets a marker but
            // cannot be found by item id later. Unknown types are sent as a null Type.
            var markerDefinition = new PinMarkerDefinition
            {
                Id = entity.Id ?? Guid.NewGuid().ToString(),
                Type = entity.Type == EntityType.Unknown ? null : entity.Type,
                Position = entity.Coordinates,
                ZIndex = GetZIndexByType(entity.Type),
                PostsCount = entity.PostCount
            };

            var marker = _faMapView.AddMarker(markerDefinition);
            _markersByEntityId[markerDefinition.Id] = marker;
        }
    }

    /// <summary>
    /// Adds one overlay per layer. When at least one layer exists, the pins overlay is cleared and
    /// added again after the layers. A null or empty list changes nothing, not even the pins
    /// overlay.
    /// </summary>
    private void AddLayers(IEnumerable<MapLayerType>? layers)
    {
        foreach (var layer in layers ?? Enumerable.Empty<MapLayerType>())
            _layerOverlays.Add(_faMapView.AddLayer(layer));

        if (layers != null && layers.Any())
        {
            _faMapView.ClearPinsOverlay();
            _faMapView.AddPinsOverlay();
        }
    }

    private void TryMoveMap(MapPosition? mapPosition)
    {
        try
        {
            if (_faMapView.WasMapCreated)
            {
                // Positions without coordinates are ignored once the map exists. Before creation,
                // any non-null position is queued and goes through this method again when
                // replayed, so the first-move rule applies at that time.
                if (mapPosition?.Coordinates != null)
                {
                    Trace($"TryMoveMap {mapPosition.Coordinates.Latitude} {mapPosition.Coordinates.Longitude} {mapPosition.Zoom}"); 

                    if (_isFirstMapMove)
                    {
                        _isFirstMapMove = false;
                        _faMapView.MoveCamera(mapPosition, false);
                    }
                    else
                    {
                        _faMapView.MoveCamera(mapPosition);
                    }
                }
            }
            else
            {
                if (mapPosition != null)
                    _pendingOnCreateActions.Add(() => TryMoveMap(mapPosition));
            }
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
            _userInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage);
        }
    }

    /// <summary>
    /// Runs after a pin is newly selected. If the pin falls outside the safe area, the bounds
    /// become the pin plus or minus half the visible DPminX and DPminY, widened to include the
    /// current items' corner points. The defaults of 90, 180, -90 and -180 leave Min and Max
    /// unaffected when those corner points are missing. For example, lat 40 with span 2 gives 39 to
    /// 41.
    /// </summary>
    private void MoveIfPinIsOutsideSafeArea(IMapMarker marker)
    {
        var point = _faMapView.PointForCoordinate(marker.Position);

        if (IsWithinSafeArea?.Invoke(point.X, point.Y) == false)
        {
            var visibleRegion = _faMapView.GetVisibleRegionInDegrees();
            var difference = (visibleRegion.DPminX, visibleRegion.DPminY);

            var minLat = Math.Min(marker.Position.Latitude - difference.DPminX / 2,
                MapViewModelComponent!.SoutwestPointCurrentMapItems?.Latitude ?? 90);

            var minLong = Math.Min(marker.Position.Longitude - difference.DPminY / 2, MapViewModelComponent.SoutwestPointCurrentMapItems?.Longitude ?? 180);

            var maxLat = Math.Max(marker.Position.Latitude + difference.DPminX / 2,
                MapViewModelComponent.NorthEastPointCurrentMapItems?.Latitude ?? -90);

            var maxLong = Math.Max(marker.Position.Longitude + difference.DPminY / 2, MapViewModelComponent.NorthEastPointCurrentMapItems?.Longitude ?? -180);

            // Requires ZoomSettings to be set. For example, with MaxTileZoomLevel 12, a zoom of 16
            // fits the bounds and raises the minimum zoom to 13, while a zoom of 14 centres on the
            // pin at zoom 13.
            if (ZoomSettings!.MaxTileZoomLevel + 3 < _faMapView.Zoom)
            {
                _faMapView.FitBounds(minLat, minLong, maxLat, maxLong, 30);
                _faMapView.SetMinZoom((float)(MapViewModelComponent
                    .ZoomSettings.MaxTileZoomLevel + 1));
            }
            else
            {
                _faMapView.MoveCamera(new MapPosition
                {
                    Coordinates = marker.Position,
                    Zoom = (float)(ZoomSettings.MaxTileZoomLevel + 1)
                });
            }

            // Tells the next camera idle to restore the normal minimum zoom.
            _mapMoveIsFromSafeAreaValidation = true;
        }
    }

    /// <summary>
    /// Ranks pin types for stacking order, from Catch at 7 down to Gauge at 1. Any other type gets
    /// null, and a selected pin uses 1000.
    /// </summary>
    private int? GetZIndexByType(EntityType type)
    {
        switch (type)
        {
            case EntityType.Catch:
                return 7;
            case EntityType.Location:
                return 6;
            case EntityType.Report:
                return 5;
            case EntityType.PhotoPost:
                return 4;
            case EntityType.BodyOfWater:
                return 3;
            case EntityType.Buoy:
                return 2;
            case EntityType.Gauge:
                return 1;
            default:
                return null;
        }
    }

    private void DisableMapTiles()
    {
        _faMapView.DisableMapTiles();
    }

    private void EnableMapTiles()
    {
        _faMapView.EnableMapTiles();
    }
    
    #pragma warning disable IDE0051
    /// <summary>
    /// Returns 5 only when the map type is GEBCO or the Contours layer is active, and null
    /// otherwise. GetConstrainedMaxZoom applies the same test and returns 9.9.
    /// </summary>
    private float? GetConstrainedMinZoom()
    {
        if (_mapType != MapType.GEBCO && _layers?.Contains(MapLayerType.Contours) != true)
            return null;

        return 5;
    }

    private float? GetConstrainedMaxZoom()
    {
        if (_mapType != MapType.GEBCO && _layers?.Contains(MapLayerType.Contours) != true)
            return null;

        return 9.9f;
    }
    #pragma warning restore IDE0051

    private void Trace(string message)
    {
        // Messages are built by the callers even when tracing is off; only the write to the log is
        // skipped.
        if(_trace)
            _log.NativeInfo(nameof(FAMapViewWrapper), message);
    }

    #region IDisposable Support

    /// <summary>
    /// Standard dispose pattern: the bool overload does all the work, and the finalizer is
    /// suppressed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Unsubscribes the view events before disposing the view, then detaches from the clear and
        // change-map-type interactions. Calling Dispose(false) does nothing.
        if (disposing)
        {
            _faMapView.OnIdleAtCameraPosition -= MapView_OnIdleAtCameraPosition;
            _faMapView.OnBearingChanged -= MapView_OnMapBearingChanged;
            _faMapView.OnMapClick -= MapView_OnMapClick;
            _faMapView.OnMarkerClick -= MapView_OnMarkerClick;
            _faMapView.OnRootLocationClick -= MapView_OnRootLocationClick;
            _faMapView.OnZoomInClick -= MapView_OnZoomInClick;
            _faMapView.OnZoomOutClick -= MapView_OnZoomOutClick;
            _faMapView.OnMapWillMove -= MapView_OnMapWillMove;
            _faMapView.OnCurrentCoordinatesViewClick -= MapView_OnCurrentCoordinatesViewClick;
            _faMapView.OnNextMapTypeClick -= MapView_OnNextMapTypeClick;
            _faMapView.OnMapCreated -= MapView_OnMapCreated;
            _faMapView.OnTileLoaded -= MapView_OnTileLoaded;
            _faMapView.OnVipBadgeClick -= MapView_NavigateToUpgradeOverview;
            _faMapView.OnRetryInitialization -= MapView_RetryInitialization;

            _faMapView.Dispose();
            _faMapView = null!;

            if (_clearMapInteraction != null)
                _clearMapInteraction.Requested -= OnClearMapInteraction;
            if (_changeMapTypeInteraction != null)
                _changeMapTypeInteraction.Requested -= OnChangeMapTypeInteraction;
        }
    }

    #endregion
}
