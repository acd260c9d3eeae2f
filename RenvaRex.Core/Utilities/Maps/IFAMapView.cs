using System;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Components.Map;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// The platform map view that <see cref="FAMapViewWrapper"/> drives: camera, markers, tile
    /// layers, the map's own controls, and the events the user raises on it.
    /// </summary>
    public interface IFAMapView : IDisposable
    {
        event Action<MapRegion> OnIdleAtCameraPosition;
        event Action<float> OnBearingChanged;
        event Action<Coordinate> OnMapClick;
        event Action<Coordinate> OnMapLongClick;
        event Action<string> OnMarkerClick;
        event Action OnRootLocationClick;
        event Action OnZoomInClick;
        event Action OnZoomOutClick;
        /// <summary>
        /// The argument is true when the move comes from a user gesture.
        /// </summary>
        event Action<bool> OnMapWillMove;
        event Action OnCurrentCoordinatesViewClick;
        event Action OnNextMapTypeClick;
        event Action OnMapCreated;
        /// <summary>
        /// A tile was loaded: zoom, x, y.
        /// </summary>
        event Action<int, int, int> OnTileLoaded;
        event Action OnVipBadgeClick;
        event EventHandler OnRetryInitialization;

        bool WasMapCreated { get; }
        float Zoom { get; }
        /// <summary>
        /// Size of the touch area around a tap, in density-independent pixels.
        /// </summary>
        double TouchAreaSize { get; }
        IMyLocationMarker MyLocationMarker { get; }

        void SetMyPostsOnly(bool myPostsOnly);
        void SetZoomSettings(ZoomSettings zoomSettings);
        void SetTilesSettings(TilesSettings tilesSettings);
        void SetMapType(MapType mapType);
        void SetMapBearing(float bearing);
        void SetCanZoom(bool canZoom);
        void SetShouldAdvertieseVip(bool shouldAdvertiseVip);
        void SetMinZoom(float? minZoom);
        void SetMaxZoom(float? maxZoom);
        void SetCanEditCurrentLocationCoordinates(bool canEdit);
        void SetCanShowCurrentLocationCoordinates(bool canShow);
        void SetCurrentLocationCoordinatesString(string coordinates);
        void SetNextMapType(MapType mapType);
        void SetShowRootLocationNavigator(bool show);
        void SetIsCurrentCoordinatesVisible(bool visible);
        void SetShowMapTypeSelector(bool show);
        void SetIsDiagnosticsActive(bool active);
        void SetIsDiagnosticsNoLocalCacheActive(bool active);
        void SetCanAdvertise(bool canAdvertise);
        void SetStatus(FAMapInitializationStatus status);

        void ExpandVipBadge();
        void CollapseVipBadge();
        void ToggleMapControls(bool visible);

        bool IsCoordinateVisible(Coordinate coordinate);
        IMapMarker AddMarker(MarkerDefinition markerDefinition);
        IMapLayer AddLayer(MapLayerType layerType);
        void ClearPinsOverlay();
        void AddPinsOverlay();
        void EnableMapTiles();
        void DisableMapTiles();

        void MoveCamera(MapPosition mapPosition, bool animated = true);
        void FitBounds(double minLatitude, double minLongitude, double maxLatitude, double maxLongitude, int padding);
        void ZoomIn();

        /// <summary>
        /// The screen point of a coordinate.
        /// </summary>
        System.Drawing.Point PointForCoordinate(Coordinate coordinate);

        /// <summary>
        /// The visible width and height in density-independent pixels.
        /// </summary>
        (double DPminX, double DPminY) GetVisibleRegionInDiP();

        /// <summary>
        /// The visible latitude and longitude spans in degrees.
        /// </summary>
        (double DPminX, double DPminY) GetVisibleRegionInDegrees();
    }
}
