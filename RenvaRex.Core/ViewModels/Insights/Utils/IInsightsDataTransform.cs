/*
 * Builds insights list items from group, page or user analytics. User analytics go through
 * BuildAndUpdateItems, which updates an existing observable collection asynchronously, and
 * BuildUserAnalyticsLoadingItems supplies loading items.
 */
using RenvaRex.Core.Models.Insights;
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Insights.Utils;

public interface IInsightsDataTransform
{
    IReadOnlyList<InsightsListItem> BuildItems(GroupAnalytics groupAnalytics);
    IReadOnlyList<InsightsListItem> BuildUserAnalyticsLoadingItems();
    Task BuildAndUpdateItems(UserAnalytics userAnalytics, ProfileAnalyticFlags flags, FAObservableCollection<InsightsListItem> currentItems, CancellationToken cancellationToken);
    IReadOnlyList<InsightsListItem> BuildItems(PageAnalytics pageAnalytics);
}
