/*
 * Loads one page of activity summaries along with the next page token and the last activity id.
 */
using RenvaRex.Core.Models.Activity;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils;

public interface IActivitiesDataLoader
{
    Task<(IList<ActivitySummaryModel> Activities, string NewPaginationToken, string LastActivityId)> GetActivitites(string paginationToken, CancellationToken cancellationToken);
}
