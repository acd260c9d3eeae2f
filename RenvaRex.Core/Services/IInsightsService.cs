/*
 * Fetches analytics for a user, group or page over an InsightsDateRange; only the user call also
 * takes ProfileAnalyticFlags.
 */
using RenvaRex.Core.Models.Insights;

namespace RenvaRex.Core.Services;

public interface IInsightsService
{
	Task<UserAnalytics> GetUserAnalytics(string userId, InsightsDateRange range, ProfileAnalyticFlags flags,
		CancellationToken cancellationToken);
	Task<GroupAnalytics> GetGroupAnalytics(string groupId, InsightsDateRange range, CancellationToken cancellationToken);
	Task<PageAnalytics> GetPageAnalytics(string pageId, InsightsDateRange range, CancellationToken cancellationToken);
}
