/*
 * Tracks the discovery panel being shown or expanded, and the active tab index.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDiscoveryUsageTracker
{
    void TrackShow();
    void TrackExpanded();
    void TrackActiveTab(int selectedTabIndex);
}
