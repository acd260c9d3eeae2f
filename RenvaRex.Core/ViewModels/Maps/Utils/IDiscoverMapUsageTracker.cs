/*
 * Usage tracking for the discover map. Initialize takes the main feature name, and the other
 * methods each record an event for features such as compass, measure, layers, map modes, quick
 * actions and filters. TrackPinsAndLayersAdded compares old and new MapDataSettings, and the
 * IfNeeded variants take the current settings.
 */
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDiscoverMapUsageTracker
{
    void Initialize(string featureUsageTrackerMainFeature);
    void TrackUsageEvent(MapDataSettings mapDataSettings);
    void TrackCompassUsage();
    void TrackMeasureUsage();
    void TrackExactLocationUsage();
    void TrackMapTypeUsage(MapDataSettings mapDataSettings);
    void TrackMapLayersUsage(MapLayerType mapLayerType);
    void TrackMapLayersUsageIfNeeded(MapDataSettings mapDataSettings);
    void TrackExactLocationUsageIfNeeded(MapDataSettings mapDataSettings);
    void TrackPinsAndLayersAdded(MapDataSettings oldMapDataSettings, MapDataSettings newMapDataSettings);
    void TrackQuickActionsEdited();
    void TrackCurrentCoordinatesBarUsage();
    void TrackZoomControlsUsage();
    void TrackMapModeChanged();
    void TrackMapModeLoaded(MapMode mapMode);
    void TrackMapModeSaved();
    void TrackFiltersApplied();
}
