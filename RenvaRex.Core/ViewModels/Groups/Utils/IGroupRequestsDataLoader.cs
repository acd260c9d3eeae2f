/*
 * Pages through a group's join requests and returns each page with the next token.
 */
using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

public interface IGroupRequestsDataLoader
{
	Task<(IList<GroupMember> joinRequests, string nextPaginationToken)> GetJoinRequests(string groupId, string paginationToken, CancellationToken cancellationToken);
}
