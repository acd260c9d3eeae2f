/*
 * Pages through activity summaries and manages read state: fetch a page by size and token, mark
 * one activity or all of them as read, and get a count.
 */
using RenvaRex.Core.Models.Activity;

namespace RenvaRex.Core.Services.WebApi;

public interface IActivitiesService
{
    Task<(IReadOnlyList<ActivitySummaryModel>, string, string)> GetActivitites(int numberOfItems, string token, CancellationToken cancellationToken);

    Task<object> MarkAsRead(string id, CancellationToken cancellationToken);

    Task MarkAllAsRead(string lastActivityLoadedId, CancellationToken cancellationToken);

    Task<int> GetCount(CancellationToken cancellationToken);
}
