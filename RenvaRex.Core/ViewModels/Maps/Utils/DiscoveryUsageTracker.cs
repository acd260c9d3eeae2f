/*
 * Reports discovery-panel usage to the feature usage tracker, always under the "Map" category.
 * TrackShow and TrackExpanded send fixed events, and TrackActiveTab maps a tab index from
 * DiscoveryTabsBuilder.Order to a per-tab event name.
 */
using System;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public class DiscoveryUsageTracker : IDiscoveryUsageTracker
{
    private readonly IFeatureUsageTracker _featureUsageTracker;

    public DiscoveryUsageTracker(IFeatureUsageTracker featureUsageTracker)
    {
        _featureUsageTracker = featureUsageTracker;
    }

    public void TrackShow()
    {
        _featureUsageTracker.Track("Map", "Discover Card");
    }

    public void TrackExpanded()
    {
        _featureUsageTracker.Track("Map", "Discover Expanded");
    }

    public void TrackActiveTab(int selectedTabIndex)
    {
        // Cases match the Order constants, so their order here does not matter. Any index outside
        // 0 to 7, such as the -1 that GetIndexFirstEnabledEntity can return, throws
        // ArgumentOutOfRangeException instead of sending an event.
        switch (selectedTabIndex)
        {
            case DiscoveryTabsBuilder.Order.Posts:
                _featureUsageTracker.Track("Map", "Discover - Posts");
                break;
            case DiscoveryTabsBuilder.Order.Waters:
                _featureUsageTracker.Track("Map", "Discover - Waters");
                break;
            case DiscoveryTabsBuilder.Order.Species:
                _featureUsageTracker.Track("Map", "Discover - Species");
                break;
            case DiscoveryTabsBuilder.Order.Anglers:
                _featureUsageTracker.Track("Map", "Discover - Anglers");
                break;
            case DiscoveryTabsBuilder.Order.Buoys:
                _featureUsageTracker.Track("Map", "Discover - Buoys");
                break;
            case DiscoveryTabsBuilder.Order.Gauges:
                _featureUsageTracker.Track("Map", "Discover - Gauges");
                break;
            case DiscoveryTabsBuilder.Order.AccessPoints:
                _featureUsageTracker.Track("Map", "Discover - Access Points");
                break;
            case DiscoveryTabsBuilder.Order.UnderwaterStructures:
                _featureUsageTracker.Track("Map", "Discover - Underwater Structures");
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(selectedTabIndex), $"Unsupported discovery type: {selectedTabIndex}");
        }
    }
}
