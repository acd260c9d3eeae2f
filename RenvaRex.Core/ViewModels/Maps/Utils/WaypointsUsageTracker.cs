/*
 * Reports waypoint feature usage to the feature usage tracker as category and action pairs: the
 * map's waypoint list card shown or expanded, and a waypoint import.
 */
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.ViewModels.Maps.Utils;
public class WaypointsUsageTracker : IWaypointsUsageTracker
{
    private readonly IFeatureUsageTracker _featureUsageTracker;

    public WaypointsUsageTracker(IFeatureUsageTracker featureUsageTracker)
    {
        _featureUsageTracker = featureUsageTracker;
    }

    public void TrackShow() => _featureUsageTracker.Track("Map", "Waypoint List Card");

    public void TrackExpanded() => _featureUsageTracker.Track("Map", "Waypoint List Expanded");

    public void TrackImport() => _featureUsageTracker.Track("Waypoints", "Import");
}
