/*
 * Declares group rules in regions for the main action, other group actions, member actions, access
 * to users and creation, plus a few ungrouped checks. Most decisions are functions of a
 * MembershipState, often together with GroupPrivacy and JoinPolicy, and most return a bool or
 * display text. ModifyMembership alone yields a new MembershipState, built from a
 * MembershipActions value and the current state.
 */
using RenvaRex.Core.Models.Common;
using static RenvaRex.Core.Models.Common.Privacy;
using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    public interface IGroupBusinessRulesService
    {
		#region MainAction
		
		string GetMainActionTitle(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy);

		bool CanShowMainActionTitleOnMessageView(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy);

        bool HideMainAction(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy);

        bool CanExecuteMainActionToChangeMembership(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy);

        /// <summary>
        /// Its result type is the action type that ModifyMembership consumes, so the two can be
        /// chained to go from the current membership to the next one.
        /// </summary>
        MembershipActions GetMembershipActions(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy);

        MembershipState ModifyMembership(MembershipActions action, MembershipState current);

        #endregion

        #region Other Actions On Group
        
        bool ShowInvite(MembershipState membership, GroupPrivacy privacy);

        bool ShowShare(MembershipState membership, GroupPrivacy privacy);

		bool ShowInsights(MembershipState membership);

        /// <summary>
        /// Unlike the other visibility checks, post visibility also takes the feed's PrivacyType,
        /// which comes from the statically imported Privacy type.
        /// </summary>
        bool ShowPosts(MembershipState membership, GroupPrivacy privacy, PrivacyType feedPrivacy);

        bool ShowRequests(MembershipState membership, GroupPrivacy privacy, JoinPolicy joinPolicy);

		bool CanEdit(MembershipState membership);

		bool CanDelete(MembershipState membership);

		bool CanTransfer(MembershipState membership);

		bool CanLeave(MembershipState membership);

		bool CanDeclineInvitation(MembershipState membership);

		bool CanApproveRequests(MembershipState membership);

		bool CanCreatePost(MembershipState membership);

		/// <summary>
		/// These two take only the group privacy and no membership.
		/// </summary>
		bool CanChangeJoinPolicy(GroupPrivacy privacy);

		bool CanChangeFeedPrivacy(GroupPrivacy privacy);

		#endregion

		#region Member Actions
        
        bool CanFollowMember(GroupMember member);

		/// <summary>
		/// Member actions compare the logged-in user's membership with the target's;
		/// CanChangeToMember also receives both user ids, so it can tell whether the two users are
		/// the same.
		/// </summary>
		bool CanChangeToOwner(MembershipState loggedInUserMembership, MembershipState targetUserMembership);

        bool CanChangeToAdmin(MembershipState loggedInUserMembership, MembershipState targetUserMembership);

		bool CanChangeToMember(MembershipState loggedInUserMembership, MembershipState targetUserMembership, string loggedInUserId, string targetUserId);

		bool CanRemoveMember(MembershipState loggedInUserMembership, MembershipState targetUserMembership);

		bool CanBlockMember(MembershipState loggedInUserMembership, MembershipState targetUserMembership);
		
		#endregion

		#region Access To Users

		bool IsMemberOrPendingOfGroup(MembershipState membership);

        bool IsMemberOfGroup(MembershipState membership);

        bool CanAccessMembers(MembershipState membership, GroupPrivacy privacy);

        bool CanManageMembers(MembershipState membership);

        /// <summary>
        /// The privacy parameter is named visibility here but has the same GroupPrivacy type used
        /// elsewhere.
        /// </summary>
        string GetMembersAccessDeniedMessageText(MembershipState membership, GroupPrivacy visibility);

		#endregion

		#region Create

		bool DescriptionContainsEnoughWords(string description);

		string GetNameRequiredLabel(string groupName);

		string GetDescriptionRequiredLabel(string description);

		bool NameContainsEnoughChars(string name);

		#endregion

		bool CanExportMembersList(MembershipState membership);

		bool CanDeletePosts(MembershipState membership);

		bool CanPinPosts(MembershipState membership);

        bool CanChangeReceiveNotificationOnRequestsToJoinSettings(MembershipState membershipState);

		/// <summary>
		/// Takes only a group id string, with no membership or privacy input.
		/// </summary>
		bool IsVipGroup(string id);
	}
}
