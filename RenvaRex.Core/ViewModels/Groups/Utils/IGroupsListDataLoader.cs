/*
 * Paged group lists from several sources: recommended groups, a user's groups, a page's groups,
 * and the user's own groups with pending ones optionally included. There is also a search by term
 * and tag.
 */
using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

public interface IGroupsListDataLoader
{
	Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetRecommendedGroups(string paginationToken, CancellationToken cancellationToken);

	Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetUserGroups(string userId, string paginationToken, CancellationToken cancellationToken);

	Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetPageGroups(string pageId, string paginationToken, CancellationToken cancellationToken);

	Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetMyGroups(bool includePending, string paginationToken, CancellationToken cancellationToken);

	/// <summary>
	/// Search returns a GroupSearchResult rather than a plain list, paired with the next page
	/// token.
	/// </summary>
	Task<(GroupSearchResult result, string nextPaginationToken)> Search(string searchTerm, string tag, string paginationToken, CancellationToken cancellationToken);
}
