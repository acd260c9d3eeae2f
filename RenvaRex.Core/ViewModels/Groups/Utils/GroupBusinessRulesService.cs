/*
 * Answers what the group screens may show or allow, from the user's MembershipState, the group's
 * GroupPrivacy and JoinPolicy. Most members are pure functions of these enums, built on IsManager
 * and IsMemberOfGroup. GetMembershipActions is the one mapping from state to main action.
 * GetMainActionTitle, CanShowMainActionTitleOnMessageView, HideMainAction and
 * CanExecuteMainActionToChangeMembership are all derived from it, while ModifyMembership gives the
 * state after an action. The create section checks names by trimmed character count and
 * descriptions by word count, and turns failures into upper-case labels. IsVipGroup is the only
 * method that reads remote configuration.
 */
using System.Text.RegularExpressions;
using RenvaRex.Core.Models.Common;
using static RenvaRex.Core.Models.Common.Privacy;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// The group rules by membership, visibility and join policy. Owners and admins run the group
    /// (owners alone delete it, hand it over and promote to owner); members see and post; a public
    /// group shows its members and can be joined by anyone, a private one only shows them to members
    /// and is joined on request, unless it is invite only. The main action follows what
    /// GroupActionsHelper does with it: join, request, accept, withdraw or leave.
    /// </summary>
    public class GroupBusinessRulesService : IGroupBusinessRulesService
    {
        /// <summary>
        /// Counted after trimming, so " ab " has 2 characters and fails.
        /// </summary>
        private const int MinNameChars = 3;
        /// <summary>
        /// Words are runs of non-whitespace, so "a  b\tc" has 3.
        /// </summary>
        private const int MinDescriptionWords = 3;
        /// <summary>
        /// Remote configuration key whose value is the id of the VIP group.
        /// </summary>
        private const string VipGroupIdKey = "vip_group_id";

        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public GroupBusinessRulesService(IRemoteConfigurationService remoteConfigurationService)
        {
            _remoteConfigurationService = remoteConfigurationService;
        }

        #region MainAction

        /// <summary>
        /// Titles follow the action, not the state directly. Owners (Transfer) and states that map
        /// to None get null.
        /// </summary>
        public string GetMainActionTitle(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy)
        {
            switch (GetMembershipActions(membership, privacy, joinPolicy))
            {
                case MembershipActions.Join:
                    return Strings.Join;
                case MembershipActions.Request:
                    return Strings.RequestToJoin;
                case MembershipActions.AcceptInvitation:
                    return Strings.AcceptInvitation;
                case MembershipActions.Leave:
                    // Requested shares the Leave action, so a requester sees "Requested" while a
                    // member or admin sees "Joined".
                    return membership == MembershipState.Requested ? Strings.Requested : Strings.Joined;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only the actions that let a non-member in are offered on the members-only message.
        /// </summary>
        public bool CanShowMainActionTitleOnMessageView(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy) =>
            GetMembershipActions(membership, privacy, joinPolicy) is MembershipActions.Join or MembershipActions.Request or MembershipActions.AcceptInvitation;

        /// <summary>
        /// True for owners, for non-members of an invite-only group, and for any state that maps to
        /// None, such as Blocked.
        /// </summary>
        public bool HideMainAction(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy) =>
            !CanExecuteMainActionToChangeMembership(membership, privacy, joinPolicy);

        public bool CanExecuteMainActionToChangeMembership(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy) =>
            GetMembershipActions(membership, privacy, joinPolicy) is not (MembershipActions.None or MembershipActions.Transfer);

        /// <summary>
        /// Requested maps to Leave, so withdrawing a request uses the same action as leaving. The
        /// default branch covers Blocked and any other state.
        /// </summary>
        public MembershipActions GetMembershipActions(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy)
        {
            switch (membership)
            {
                case MembershipState.NonMember:
                    // Checked before privacy, so even a public invite-only group offers nothing to
                    // non-members.
                    if (joinPolicy == JoinPolicy.InviteOnly)
                        return MembershipActions.None;
                    return privacy == GroupPrivacy.Public ? MembershipActions.Join : MembershipActions.Request;
                case MembershipState.Invited:
                    return MembershipActions.AcceptInvitation;
                case MembershipState.Requested:
                case MembershipState.Member:
                case MembershipState.Admin:
                    return MembershipActions.Leave;
                case MembershipState.Owner:
                    return MembershipActions.Transfer;
                default:
                    return MembershipActions.None;
            }
        }

        /// <summary>
        /// Transfer turns the owner into an admin after handing the group over. Decline is never
        /// returned by GetMembershipActions, but it is handled here. Actions not listed, such as
        /// None, leave the state unchanged.
        /// </summary>
        public MembershipState ModifyMembership(MembershipActions action, MembershipState current)
        {
            switch (action)
            {
                case MembershipActions.Join:
                case MembershipActions.AcceptInvitation:
                    return MembershipState.Member;
                case MembershipActions.Request:
                    return MembershipState.Requested;
                case MembershipActions.Leave:
                case MembershipActions.Decline:
                    return MembershipState.NonMember;
                case MembershipActions.Transfer:
                    return MembershipState.Admin;
                default:
                    return current;
            }
        }

        #endregion

        #region Other Actions On Group

        /// <summary>
        /// Members invite to a public group; only its admins invite to a private one.
        /// </summary>
        public bool ShowInvite(MembershipState membership, GroupPrivacy privacy) =>
            privacy == GroupPrivacy.Public ? IsMemberOfGroup(membership) : IsManager(membership);

        /// <summary>
        /// A public group can be shared by anyone; a private one only by its members.
        /// </summary>
        public bool ShowShare(MembershipState membership, GroupPrivacy privacy) =>
            privacy == GroupPrivacy.Public || IsMemberOfGroup(membership);

        public bool ShowInsights(MembershipState membership) => IsManager(membership);

        /// <summary>
        /// A non-member sees the posts of a public group only if its feed is also public. A private
        /// group's posts are shown only to members, whatever the feed privacy.
        /// </summary>
        public bool ShowPosts(MembershipState membership, GroupPrivacy privacy, PrivacyType feedPrivacy) =>
            IsMemberOfGroup(membership) || (privacy == GroupPrivacy.Public && feedPrivacy == PrivacyType.Public);

        /// <summary>
        /// Join requests only come in to a private group that takes them.
        /// </summary>
        public bool ShowRequests(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy) =>
            CanApproveRequests(membership) && privacy == GroupPrivacy.Private && joinPolicy != JoinPolicy.InviteOnly;

        public bool CanEdit(MembershipState membership) => IsManager(membership);

        /// <summary>
        /// Admins can edit but not delete; only the owner deletes.
        /// </summary>
        public bool CanDelete(MembershipState membership) => membership == MembershipState.Owner;

        public bool CanTransfer(MembershipState membership) => membership == MembershipState.Owner;

        /// <summary>
        /// False for owners and for requesters; a requester withdraws through the main action
        /// instead.
        /// </summary>
        public bool CanLeave(MembershipState membership) => membership is MembershipState.Member or MembershipState.Admin;

        public bool CanDeclineInvitation(MembershipState membership) => membership == MembershipState.Invited;

        public bool CanApproveRequests(MembershipState membership) => IsManager(membership);

        public bool CanCreatePost(MembershipState membership) => IsMemberOfGroup(membership);

        /// <summary>
        /// A public group is open to everyone and shows its feed to everyone, so only a private
        /// group has a join policy and a feed privacy to choose.
        /// </summary>
        public bool CanChangeJoinPolicy(GroupPrivacy privacy) => privacy == GroupPrivacy.Private;

        public bool CanChangeFeedPrivacy(GroupPrivacy privacy) => privacy == GroupPrivacy.Private;

        #endregion

        #region Member Actions

        /// <summary>
        /// False for null, for someone already followed, and for blocked members.
        /// </summary>
        public bool CanFollowMember(GroupMember member) =>
            member != null && !member.IsFollowing && member.Membership != MembershipState.Blocked;

        /// <summary>
        /// Parsed as owner AND (target is admin or member), so the owner can make any admin or
        /// member the owner.
        /// </summary>
        public bool CanChangeToOwner(MembershipState loggedInUserMembership, MembershipState targetUserMembership) =>
            loggedInUserMembership == MembershipState.Owner && targetUserMembership is MembershipState.Admin or MembershipState.Member;

        /// <summary>
        /// Only plain members are promoted, by an admin or by the owner.
        /// </summary>
        public bool CanChangeToAdmin(MembershipState loggedInUserMembership, MembershipState targetUserMembership) =>
            IsManager(loggedInUserMembership) && targetUserMembership == MembershipState.Member;

        /// <summary>
        /// The owner demotes any admin; an admin can only step down themselves.
        /// </summary>
        public bool CanChangeToMember(MembershipState loggedInUserMembership, MembershipState targetUserMembership, string loggedInUserId, string targetUserId) =>
            targetUserMembership == MembershipState.Admin
            && (loggedInUserMembership == MembershipState.Owner
                || (loggedInUserMembership == MembershipState.Admin && loggedInUserId == targetUserId));

        /// <summary>
        /// The owner removes admins and members, an admin removes members only.
        /// </summary>
        public bool CanRemoveMember(MembershipState loggedInUserMembership, MembershipState targetUserMembership) =>
            loggedInUserMembership == MembershipState.Owner
                ? targetUserMembership is MembershipState.Admin or MembershipState.Member
                : loggedInUserMembership == MembershipState.Admin && targetUserMembership == MembershipState.Member;

        /// <summary>
        /// Blocking follows exactly the same rule as removing.
        /// </summary>
        public bool CanBlockMember(MembershipState loggedInUserMembership, MembershipState targetUserMembership) =>
            CanRemoveMember(loggedInUserMembership, targetUserMembership);

        #endregion

        #region Access To Users

        /// <summary>
        /// Adds requesters to full members; invited users still count as outside.
        /// </summary>
        public bool IsMemberOrPendingOfGroup(MembershipState membership) =>
            IsMemberOfGroup(membership) || membership == MembershipState.Requested;

        /// <summary>
        /// Invited, Requested, Blocked and NonMember all give false.
        /// </summary>
        public bool IsMemberOfGroup(MembershipState membership) =>
            membership is MembershipState.Member or MembershipState.Admin or MembershipState.Owner;

        public bool CanAccessMembers(MembershipState membership, GroupPrivacy privacy) =>
            privacy == GroupPrivacy.Public || IsMemberOfGroup(membership);

        public bool CanManageMembers(MembershipState membership) => IsManager(membership);

        /// <summary>
        /// The default message covers NonMember and any state not listed.
        /// </summary>
        public string GetMembersAccessDeniedMessageText(MembershipState membership, GroupPrivacy visibility)
        {
            switch (membership)
            {
                case MembershipState.Requested:
                    return Strings.YourRequestToJoinThisGroupIsWaitingForApproval;
                case MembershipState.Invited:
                    return Strings.AcceptTheInvitationToSeeTheMembersOfThisGroup;
                case MembershipState.Blocked:
                    return Strings.YouCannotSeeTheMembersOfThisGroup;
                default:
                    return Strings.OnlyMembersCanSeeTheMembersOfThisGroup;
            }
        }

        #endregion

        #region Create

        /// <summary>
        /// Null or whitespace-only text counts as zero words.
        /// </summary>
        public bool DescriptionContainsEnoughWords(string description) => CountWords(description) >= MinDescriptionWords;

        public string GetNameRequiredLabel(string groupName)
        {
            // Blank names get the Required label before their length is checked. A null return
            // means the field is valid.
            if (string.IsNullOrWhiteSpace(groupName))
                return Strings.Required.ToUpper();

            // A two-character name such as "ab" gets the at-least-3-characters label, in upper
            // case.
            return NameContainsEnoughChars(groupName) ? null : string.Format(Strings.AtLeastXCharacters, MinNameChars).ToUpper();
        }

        public string GetDescriptionRequiredLabel(string description)
        {
            if (string.IsNullOrWhiteSpace(description))
                return Strings.Required.ToUpper();

            return DescriptionContainsEnoughWords(description) ? null : string.Format(Strings.AtLeastXWords, MinDescriptionWords).ToUpper();
        }

        /// <summary>
        /// Null counts as length 0.
        /// </summary>
        public bool NameContainsEnoughChars(string name) => (name?.Trim().Length ?? 0) >= MinNameChars;

        #endregion

        public bool CanExportMembersList(MembershipState membership) => IsManager(membership);

        public bool CanDeletePosts(MembershipState membership) => IsManager(membership);

        public bool CanPinPosts(MembershipState membership) => IsManager(membership);

        public bool CanChangeReceiveNotificationOnRequestsToJoinSettings(MembershipState membershipState) => IsManager(membershipState);

        /// <summary>
        /// The VIP club group is named by remote configuration.
        /// </summary>
        public bool IsVipGroup(string id)
        {
            // Read on every call. An empty id never matches, even when the configured value is
            // empty too.
            var vipGroupId = _remoteConfigurationService.GetString(VipGroupIdKey);
            return !string.IsNullOrEmpty(id) && id == vipGroupId;
        }

        private static bool IsManager(MembershipState membership) =>
            membership is MembershipState.Admin or MembershipState.Owner;

        /// <summary>
        /// Trimming first keeps leading or trailing whitespace from adding empty entries, so "  one
        /// two  " gives 2.
        /// </summary>
        private static int CountWords(string text) =>
            string.IsNullOrWhiteSpace(text) ? 0 : Regex.Split(text.Trim(), @"\s+").Length;
    }
}
