using RenvaRex.Core.Models.Activity;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// REST calls for the user's activity notifications, under api/activities.
/// </summary>
public class ActivitiesService : BaseRestApiService, IActivitiesService
{
    public ActivitiesService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    /// <summary>
    /// Returns the page, the token of the next page and the id of the page's last activity, which
    /// MarkAllAsRead takes.
    /// </summary>
    public async Task<(IReadOnlyList<ActivitySummaryModel>, string, string)> GetActivitites(int numberOfItems, string token, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/activities";
        var (activities, headers) = await _restApiService.GetPaginated<List<ActivitySummaryModel>>(url, numberOfItems, 0, token, null, true, cancellationToken);
        activities ??= new List<ActivitySummaryModel>();

        return (activities, headers.PaginationToken, activities.LastOrDefault()?.Id);
    }

    public async Task<object> MarkAsRead(string id, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/activities/{id}/read";
        var (result, _) = await _restApiService.Put<object>(url, null, true, cancellationToken);

        return result;
    }

    public async Task MarkAllAsRead(string lastActivityLoadedId, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/activities/read?lastActivityId={lastActivityLoadedId}";
        await _restApiService.Put<object>(url, null, true, cancellationToken);
    }

    /// <summary>
    /// Number of unread activities.
    /// </summary>
    public async Task<int> GetCount(CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/activities/count";
        var (count, _) = await _restApiService.Get<int>(url, null, true, cancellationToken);

        return count;
    }
}
