/*
 * Fetches group, page or user analytics over a date range by GET requests to one fixed base
 * address, returning the deserialized body taken from each response tuple.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Insights;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

public class InsightsService : BaseRestApiService, IInsightsService
{
    private Dictionary<ProfileAnalyticFlags, bool> _timesEntered = new();

    public InsightsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService) : base(networking, restApiService, jsonService)
    {
    }

    public async Task<GroupAnalytics> GetGroupAnalytics(string groupId, InsightsDateRange range, CancellationToken cancellationToken)
    {
        // Dates use the sortable "s" format, yyyy-MM-ddTHH:mm:ss; a missing StartsOn or EndsOn
        // leaves its parameter empty, as in "startDate=&endDate=...".
        var path = $"api/analytics/groups/{groupId}?startDate={range.StartsOn?.ToString("s")}&endDate={range.EndsOn?.ToString("s")}";
        var ret = await _restApiService.Get<GroupAnalytics>("https://general.example/" + path, null, true, cancellationToken);
        
        // Item1 holds the parsed body; the rest of the tuple is ignored.
        return ret.Item1;
    }

    public async Task<PageAnalytics> GetPageAnalytics(string pageId, InsightsDateRange range, CancellationToken cancellationToken)
    {
        var path = $"api/analytics/pages/{pageId}?startDate={range.StartsOn?.ToString("s")}&endDate={range.EndsOn?.ToString("s")}";
        var ret = await _restApiService.Get<PageAnalytics>("https://general.example/" + path, null, true, cancellationToken);

        return ret.Item1;
    }

    public async Task<UserAnalytics> GetUserAnalytics(string userId, InsightsDateRange range, ProfileAnalyticFlags flags, CancellationToken cancellationToken)
    {
        // Flags go out as the enum's integer value, so combined flags arrive as one number.
        var path = $"api/analytics/users/{userId}?startDate={range.StartsOn?.ToString("s")}&endDate={range.EndsOn?.ToString("s")}&analyticFlags={(int)flags}";
        var ret = await _restApiService.Get<UserAnalytics>("https://general.example/" + path, null, true, cancellationToken);

        return ret.Item1;
    }
}
