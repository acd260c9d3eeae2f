/*
 * Records waypoint usage events: shown, expanded and imported.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IWaypointsUsageTracker
{
    void TrackShow();
    void TrackExpanded();
    void TrackImport();
}
