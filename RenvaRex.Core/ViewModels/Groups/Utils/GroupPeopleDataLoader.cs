using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// Member lists of a group from the groups service, a page at a time. A missing connection is
/// reported as NoNetworkConnectionException before any request; an empty token means the last page.
/// </summary>
public class GroupPeopleDataLoader : IGroupPeopleDataLoader
{
	private const int PageSize = 50;

	private readonly IGroupsService _groupsService;
	private readonly INetworking _networking;

	public GroupPeopleDataLoader(IGroupsService groupsService, INetworking networking)
	{
		_groupsService = groupsService;
		_networking = networking;
	}

	public Task<(IList<GroupMember> members, string nextPaginationToken)> GetMembers(MemberListStatus status, string groupId, string paginationToken, CancellationToken cancellationToken)
	{
		EnsureConnected();
		return _groupsService.GetMembers(status, groupId, PageSize, paginationToken, cancellationToken);
	}

	public Task<(IList<GroupMember> members, string nextPaginationToken)> GetBlockedMembers(string groupId, string paginationToken, CancellationToken cancellationToken)
	{
		EnsureConnected();
		return _groupsService.GetBlockedMembers(groupId, PageSize, paginationToken, cancellationToken);
	}

	private void EnsureConnected()
	{
		if (!_networking.IsInternetConnected)
		{
			throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
		}
	}
}
