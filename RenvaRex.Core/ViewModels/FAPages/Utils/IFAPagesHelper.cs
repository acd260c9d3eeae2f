/*
 * Declares the rules and actions used for pages. Nine members decide permissions or main-action
 * state from a MembershipState, four check or label name and description text, and two turn
 * opening-hour data into text. One reconciles an old and a new social handle, and four act on an
 * IReadonlyFAPage, two of them asynchronously with cancellation.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.UserProfile;

namespace RenvaRex.Core.ViewModels.FAPages.Utils
{
	public interface IFAPagesHelper
	{
		bool CanEdit(MembershipState membership);

		bool ShowInsights(MembershipState membership);

		bool CanCreatePost(MembershipState membership);

		bool DescriptionContainsEnoughWords(string description);

		string GetNameRequiredLabel(string name);

		string GetDescriptionRequiredLabel(string description);

		bool NameContainsEnoughChars(string name);

		/// <summary>
		/// These three take the follow flag alongside membership, so main-action text and
		/// enablement can differ between followers and non-followers with the same membership.
		/// </summary>
		string GetMainActionDisabledText(MembershipState membership, bool isFollowing);

		string GetMainActionNotExecutedText(MembershipState membership, bool isFollowing);

		bool IsMainActionEnabled(MembershipState membership, bool isFollowing);

		/// <summary>
		/// Both bounds are nullable, so a range string has to be produced even when either hour is
		/// missing.
		/// </summary>
		string GetOpenRange(TimeSpan? openingHour, TimeSpan? closingHour);

		string OpenHoursTypeToString(TypeOfBusinessHours typeOfBusinessHours, bool editing);

		bool CanDelete(MembershipState membership);

		bool CanDeletePosts(MembershipState membershipState);

		bool CanPinPosts(MembershipState membershipState);

		bool ShouldShowOnMyPages(IReadonlyFAPage page);

		SocialHandle EnsureCorrectSocialHandle(SocialHandle oldHandle, SocialHandle newHandle);

		void SetFollowState(IReadonlyFAPage fAPage, bool userFollows);

		Task ToggleFollowAsync(IReadonlyFAPage fAPage, CancellationToken cancellationToken);

		Task LikeAsync(IReadonlyFAPage fAPage, CancellationToken cancellationToken);
	}
}
