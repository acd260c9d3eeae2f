/*
 * Pages through a group's members by status and, separately, its blocked members, and each call
 * returns one page with the token for the next.
 */
using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

public interface IGroupPeopleDataLoader
{
    Task<(IList<GroupMember> members, string nextPaginationToken)> GetMembers(MemberListStatus status, string groupId, string paginationToken, CancellationToken cancellationToken);
    Task<(IList<GroupMember> members, string nextPaginationToken)> GetBlockedMembers(string groupId, string paginationToken, CancellationToken cancellationToken);
} // IGroupPeopleDataLoader

/// <summary>
/// Membership actions, with None meaning no action.
/// </summary>
public enum MembershipActions
{
    AcceptInvitation,
    Join,
    Request,
    Leave,
    Transfer,
    Decline,
    None,
}
