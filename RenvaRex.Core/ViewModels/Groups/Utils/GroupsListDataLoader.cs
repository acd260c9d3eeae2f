/*
 * Wraps each group-list query of the groups service with a connectivity check and a fixed page
 * size, so each call returns one page plus the token for the next. Every public method first calls
 * EnsureConnected, which throws NoNetworkConnectionException before any request when the device is
 * offline. The service task is then returned as is, so the service's own errors surface when the
 * caller awaits it. Search also passes the current user id from preferences and unwraps the
 * response to its result.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// Group lists from the groups service, a page at a time. A missing connection is reported as
/// NoNetworkConnectionException before any request; an empty token means the last page.
/// </summary>
public class GroupsListDataLoader : IGroupsListDataLoader
{
	/// <summary>
	/// Sent with every request, so it sets how many groups each page load adds.
	/// </summary>
	private const int PageSize = 20;

	private readonly IGroupsService _groupsService;
	/// <summary>
	/// Supplies the network state for every call and, for Search, the current user id from
	/// preferences.
	/// </summary>
	private readonly ICoreServices _coreServices;

	public GroupsListDataLoader(ICoreServices coreServices, IGroupsService groupsService)
	{
		_coreServices = coreServices;
		_groupsService = groupsService;
	}

	public Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetRecommendedGroups(string paginationToken, CancellationToken cancellationToken)
	{
		// These methods are not async, so an offline device throws straight from the call rather
		// than from a returned task.
		EnsureConnected();
		return _groupsService.GetRecommendedGroups(PageSize, paginationToken, cancellationToken);
	}

	public Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetUserGroups(string userId, string paginationToken, CancellationToken cancellationToken)
	{
		EnsureConnected();
		return _groupsService.GetUserGroups(userId, PageSize, paginationToken, cancellationToken);
	}

	public Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetPageGroups(string pageId, string paginationToken, CancellationToken cancellationToken)
	{
		EnsureConnected();
		return _groupsService.GetPageGroups(pageId, PageSize, paginationToken, cancellationToken);
	}

	public Task<(IList<IReadonlyGroup> groups, string nextPaginationToken)> GetMyGroups(bool includePending, string paginationToken, CancellationToken cancellationToken)
	{
		EnsureConnected();
		return _groupsService.GetMyGroups(includePending, PageSize, paginationToken, cancellationToken);
	}

	public async Task<(GroupSearchResult result, string nextPaginationToken)> Search(string searchTerm, string tag, string paginationToken, CancellationToken cancellationToken)
	{
		// Search is async, so here the offline exception is stored in the returned task and
		// surfaces only when it is awaited.
		EnsureConnected();
		var (response, nextPaginationToken) = await _groupsService.SearchGroups(searchTerm, tag, _coreServices.Preferences.UserId, PageSize, paginationToken, null, cancellationToken);
		// A null response gives a null result while the token is still returned, so callers must
		// handle a null GroupSearchResult.
		return (response?.Result, nextPaginationToken);
	}

	private void EnsureConnected()
	{
		if (!_coreServices.Networking.IsInternetConnected)
		{
			throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
		}
	}
}
