/*
 * Asynchronous group actions: changing membership, inviting, sharing, reporting, leaving and
 * declining an invitation. Membership change, leave and decline take a CancellationToken. Share
 * and report take ids rather than the group itself.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.Utilities.Groups
{
    public interface IGroupActionsHelper
    {
    	Task ExecuteMainActionToChangeMembershipAsync(IReadonlyGroup group, CancellationToken cancellationToken);
        Task InviteGroupAsync(IReadonlyGroup group);
        Task ShareGroupAsync(string groupId, string groupName);
        Task ReportGroupAsync(string groupId);
        Task LeaveGroupAsync(IReadonlyGroup group, CancellationToken cancellationToken);
        Task DeclineInvitationAsync(IReadonlyGroup group, CancellationToken cancellationToken);
    }
}
