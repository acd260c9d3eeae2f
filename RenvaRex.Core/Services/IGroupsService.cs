/*
 * Declares group operations: listing recommended, user, page and own groups; searching; creating,
 * updating, deleting, joining and leaving; handling members, join requests and blocks; reading a
 * group feed; pinning posts; reporting issues and exporting members. List calls take an item count
 * and a token and return a tuple of items and a token. Most changing calls return a bare Task, so
 * a failure can only surface as an exception or a faulted task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Services
{
    public interface IGroupsService
    {
        Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetRecommendedGroups(int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetUserGroups(string userId, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetPageGroups(string pageId, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetMyGroups(bool includePending, int numberOfItems, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the other lists, the search wraps its result in JResponse and returns the token
        /// as an unnamed second tuple element, and it takes a searchToken besides paginationToken.
        /// </summary>
        Task<(JResponse<GroupSearchResult>, string)> SearchGroups(
            string searchTerm,
            string tag,
            string userId,
            int numberOfItems,
            string paginationToken,
            string searchToken,
            CancellationToken cancellationToken);

        Task CreateGroupAsync(Group group, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike CreateGroupAsync, the update yields an int.
        /// </summary>
        Task<int> UpdateGroupAsync(Group group, CancellationToken cancellationToken);

        Task DeleteGroupAsync(string groupId, CancellationToken cancellationToken);

        Task JoinGroupAsync(string groupId, CancellationToken cancellationToken);

        Task LeaveGroupAsync(string id, CancellationToken cancellationToken);

        Task DeclineInvitationAsync(string id, CancellationToken cancellationToken);

        Task<Group> GetGroupAsync(string id, CancellationToken cancellationToken);

        /// <summary>
        /// This GetMembers overload filters by a MemberListStatus; the next one takes no status.
        /// </summary>
        Task<(IList<GroupMember> users, string paginationToken)> GetMembers(MemberListStatus status, string groupId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<GroupMember> users, string paginationToken)> GetMembers(string groupId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<GroupMember> users, string paginationToken)> GetBlockedMembers(string groupId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<GroupMember> users, string paginationToken)> GetJoinRequests(string groupId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        /// <summary>
        /// ChangeMembership sets a member to a given MembershipState, and RemoveMember below also
        /// takes a MembershipState for the member being removed.
        /// </summary>
        Task ChangeMembership(string groupId, string userId, MembershipState newState, CancellationToken cancellationToken);

        Task RemoveMember(string groupId, string userId, MembershipState member, CancellationToken cancellationToken);

        Task DeclineRequest(string groupId, string userId, CancellationToken cancellationToken);

        Task ApproveAllRequests(string groupId, CancellationToken cancellationToken);

        Task<(IList<FeedItem> feedItems, string paginationToken)> GetGroupFeed(string groupId, int numberOfItems, string paginationToken, FeedDirection direction, CancellationToken cancellationToken);

        Task BlockMember(string groupId, string userId, CancellationToken cancellationToken);

        Task UnblockMember(string groupId, string userId, CancellationToken cancellationToken);

        /// <summary>
        /// The report reason type is a plain int rather than an enum, and the call returns a
        /// string.
        /// </summary>
        Task<string> ReportGroupIssue(string groupId, int reportReasonType, string reason, CancellationToken cancellationToken);

        Task<string> ExportGroupMembersAsync(string groupId, CancellationToken cancellationToken);

        /// <summary>
        /// Pinning and unpinning take the post's EntityType along with its id.
        /// </summary>
        Task PinPost(string groupId, string postId, EntityType postType, CancellationToken cancellationToken);

        Task UnpinPost(string groupId, string postId, EntityType postType, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike GetJoinRequests, this takes no group id.
        /// </summary>
        Task<bool> HasPendingRequests(CancellationToken cancellationToken);
    }
}
