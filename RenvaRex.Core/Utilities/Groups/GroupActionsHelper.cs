/*
 * Carries out the signed-in user's group actions: membership changes, invites, sharing and
 * reporting. Each membership change awaits the groups service first and only then calls Publish,
 * so a call that throws sends no message. Publish sends a changed copy of the group, so the
 * instance the caller holds keeps its old state. The main action reaches LeaveGroupAsync for
 * members and admins, so the owner check and the confirmation apply on both paths.
 */
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Post;
using static RenvaRex.Core.Models.Common.Privacy;

namespace RenvaRex.Core.Utilities.Groups
{
    /// <summary>
    /// Group actions for the signed-in user. The main action follows the membership: a non-member
    /// joins a public group or asks to join a private one, an invited user accepts, a pending
    /// request is withdrawn, and a member or admin leaves after confirming; the owner and a blocked
    /// user have no main action. Every change is announced with a GroupMembershipChangedMessage
    /// carrying the group with its new membership.
    /// </summary>
    public class GroupActionsHelper : IGroupActionsHelper
    {
        private readonly IGroupsService _groupsService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserInteraction _userInteraction;
        private readonly IFAMvxMessenger _messenger;
        private readonly IMarketingTracker _marketingTracker;
        private readonly ISharingMenu _sharingMenu;

        public GroupActionsHelper(IGroupsService groupsService, IMvxNavigationService navigationService, IUserInteraction userInteraction,
            IFAMvxMessenger messenger, IMarketingTracker marketingTracker, ISharingMenu sharingMenu)
        {
            _groupsService = groupsService;
            _navigationService = navigationService;
            _userInteraction = userInteraction;
            _messenger = messenger;
            _marketingTracker = marketingTracker;
            _sharingMenu = sharingMenu;
        }

        public async Task ExecuteMainActionToChangeMembershipAsync(IReadonlyGroup group, CancellationToken cancellationToken)
        {
            if (group == null)
                return;

            switch (group.Membership)
            {
                // An invite-only group gets only an alert here, with no service call and no
                // message.
                case MembershipState.NonMember:
                    if (group.JoinPolicy == JoinPolicy.InviteOnly)
                    {
                        _userInteraction.LowPriorityAlert(Strings.ThisGroupCanOnlyBeJoinedByInvitation);
                        return;
                    }

                    await _groupsService.JoinGroupAsync(group.Id, cancellationToken);
                    // A public group admits at once; any other visibility leaves a pending
                    // request. For example, a private group with 10 members publishes Requested,
                    // and the count stays 10 because Requested is not membership.
                    Publish(group, group.Visibility == GroupPrivacy.Public ? MembershipState.Member : MembershipState.Requested);
                    break;
                case MembershipState.Invited:
                    await _groupsService.JoinGroupAsync(group.Id, cancellationToken);
                    Publish(group, MembershipState.Member);
                    break;
                // Withdrawing a pending request uses the same leave call as a member leaving, but
                // asks for no confirmation.
                case MembershipState.Requested:
                    await _groupsService.LeaveGroupAsync(group.Id, cancellationToken);
                    Publish(group, MembershipState.NonMember);
                    break;
                // Membership states not listed in this switch, such as the owner, fall through
                // with no call and no message.
                case MembershipState.Member:
                case MembershipState.Admin:
                    await LeaveGroupAsync(group, cancellationToken);
                    break;
            }
        }

        public Task InviteGroupAsync(IReadonlyGroup group)
        {
            // Tracking starts before navigating, and MarketingInviteOriginAlreadySet passes on
            // that the invite origin was already recorded here.
            _marketingTracker.StartTrackingInvite("Group");
            return _navigationService.Navigate<FindAnglersViewModel, FindAnglersViewModel.Parameters>(new FindAnglersViewModel.Parameters
            {
                Group = group,
                MarketingInviteOriginAlreadySet = true
            });
        }

        public Task ShareGroupAsync(string groupId, string groupName)
        {
            // The link is WebBaseUrl + "groups/" + the escaped id, so an id such as "a b" becomes
            // "groups/a%20b"; a null id leaves the path ending in "groups/".
            var message = new ShareMessage(groupName, string.Format(Strings.ShareMessage_CheckOutXOnRenvaRex, groupName),
                $"{ShareMessageFactory.WebBaseUrl}groups/{System.Uri.EscapeDataString(groupId ?? string.Empty)}");
            // The menu is shown without awaiting, so the returned task is already complete.
            _sharingMenu.Show(null, message, SharingMenuMode.Content);
            return Task.CompletedTask;
        }

        public Task ReportGroupAsync(string groupId)
        {
            return _navigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
            {
                Id = groupId,
                ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Group
            });
        }

        /// <summary>
        /// The owner cannot leave; everyone else confirms first.
        /// </summary>
        public async Task LeaveGroupAsync(IReadonlyGroup group, CancellationToken cancellationToken)
        {
            if (group == null)
                return;

            // The owner check comes before the confirmation, so the owner is never asked to
            // confirm a leave that cannot happen.
            if (group.Membership == MembershipState.Owner)
            {
                _userInteraction.LowPriorityAlert(Strings.TheOwnerCannotLeaveTheGroup);
                return;
            }

            // Choosing Cancel returns with no service call and no message.
            if (!await _userInteraction.ShowConfirmCancelAsync(string.Format(Strings.AreYouSureYouWantToLeaveX, group.Name), Strings.Leave, Strings.Cancel))
                return;

            await _groupsService.LeaveGroupAsync(group.Id, cancellationToken);
            Publish(group, MembershipState.NonMember);
        }

        public async Task DeclineInvitationAsync(IReadonlyGroup group, CancellationToken cancellationToken)
        {
            if (group == null)
                return;

            // An invited user is not counted as a member, so declining leaves the member count
            // unchanged.
            await _groupsService.DeclineInvitationAsync(group.Id, cancellationToken);
            Publish(group, MembershipState.NonMember);
        }

        private void Publish(IReadonlyGroup group, MembershipState to)
        {
            // A clone is sent so the caller's group keeps its old membership; the message carries
            // both the old and the new state.
            var changed = group.Clone();
            changed.Membership = to;

            // The member count follows the user joining or leaving.
            var wasMember = IsMember(group.Membership);
            var isMember = IsMember(to);
            // Invited to Member takes 10 to 11 and Member to NonMember takes 11 to 10; a count
            // already at 0 is not lowered.
            if (!wasMember && isMember)
                changed.MembersCount++;
            else if (wasMember && !isMember && changed.MembersCount > 0)
                changed.MembersCount--;

            _messenger.Publish(new GroupMembershipChangedMessage(this, changed, group.Membership, to));
        }

        /// <summary>
        /// Requested and Invited do not count, so moving between them and NonMember leaves the
        /// count as it is.
        /// </summary>
        private static bool IsMember(MembershipState state) =>
            state is MembershipState.Member or MembershipState.Admin or MembershipState.Owner;
    }
}
