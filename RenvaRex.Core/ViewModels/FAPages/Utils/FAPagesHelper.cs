using System.Text.RegularExpressions;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;

namespace RenvaRex.Core.ViewModels.FAPages.Utils
{
	/// <summary>
	/// Business page rules and actions. The owner and the admins run a page (the owner alone
	/// deletes it); everyone else follows and likes it. Following and liking go through the pages
	/// service with the current state, then the changed page is announced with an FAPageMessage
	/// (and a follow change with an EntityFollowChangeMessage) so every screen showing it updates.
	/// </summary>
	public class FAPagesHelper : IFAPagesHelper
	{
		private const int MinNameChars = 3;
		private const int MinDescriptionWords = 3;

		private readonly IFAPagesService _faPagesService;
		private readonly IFAMvxMessenger _messenger;

		public FAPagesHelper(IFAPagesService faPagesService, IFAMvxMessenger messenger)
		{
			_faPagesService = faPagesService;
			_messenger = messenger;
		}

		public bool CanEdit(MembershipState membership) => membership is MembershipState.Owner or MembershipState.Admin;

		public bool ShowInsights(MembershipState membership) => CanEdit(membership);

		public bool CanCreatePost(MembershipState membership) => CanEdit(membership);

		public bool DescriptionContainsEnoughWords(string description) =>
			!string.IsNullOrWhiteSpace(description) && Regex.Split(description.Trim(), @"\s+").Length >= MinDescriptionWords;

		/// <summary>
		/// Null once the name is long enough.
		/// </summary>
		public string GetNameRequiredLabel(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
				return Strings.Required.ToUpper();

			return NameContainsEnoughChars(name) ? null : string.Format(Strings.AtLeastXCharacters, MinNameChars).ToUpper();
		}

		/// <summary>
		/// Null once the description has enough words.
		/// </summary>
		public string GetDescriptionRequiredLabel(string description)
		{
			if (string.IsNullOrWhiteSpace(description))
				return Strings.Required.ToUpper();

			return DescriptionContainsEnoughWords(description) ? null : string.Format(Strings.AtLeastXWords, MinDescriptionWords).ToUpper();
		}

		public bool NameContainsEnoughChars(string name) => (name?.Trim().Length ?? 0) >= MinNameChars;

		/// <summary>
		/// What the main button reads once followed.
		/// </summary>
		public string GetMainActionDisabledText(MembershipState membership, bool isFollowing) =>
			CanEdit(membership) ? Strings.Edit : Strings.Following;

		/// <summary>
		/// What the main button reads before it is used: Edit for those who run the page, Follow for
		/// everyone else.
		/// </summary>
		public string GetMainActionNotExecutedText(MembershipState membership, bool isFollowing) =>
			CanEdit(membership) ? Strings.Edit : Strings.Follow;

		/// <summary>
		/// Those who run the page always edit; a follower sees the button as done.
		/// </summary>
		public bool IsMainActionEnabled(MembershipState membership, bool isFollowing) =>
			CanEdit(membership) || !isFollowing;

		/// <summary>
		/// "07:00 - 18:30"; a day without both hours is closed.
		/// </summary>
		public string GetOpenRange(TimeSpan? openingHour, TimeSpan? closingHour)
		{
			if (openingHour == null || closingHour == null)
				return "Closed";

			return $"{openingHour.Value:hh\\:mm} - {closingHour.Value:hh\\:mm}";
		}

		public string OpenHoursTypeToString(TypeOfBusinessHours typeOfBusinessHours, bool editing)
		{
			switch (typeOfBusinessHours)
			{
				case TypeOfBusinessHours.AlwaysOpen:
					return "Always Open";
				case TypeOfBusinessHours.CustomHours:
					return editing ? "Custom Hours" : "Open Hours";
				default:
					return editing ? "No Hours Available" : null;
			}
		}

		public bool CanDelete(MembershipState membership) => membership == MembershipState.Owner;

		public bool CanDeletePosts(MembershipState membershipState) => CanEdit(membershipState);

		public bool CanPinPosts(MembershipState membershipState) => CanEdit(membershipState);

		/// <summary>
		/// My pages are the pages the user runs.
		/// </summary>
		public bool ShouldShowOnMyPages(IReadonlyFAPage page) => page != null && CanEdit(page.Membership);

		/// <summary>
		/// A blank user name removes the handle; a leading @ is dropped; an unchanged name keeps the
		/// old handle.
		/// </summary>
		public SocialHandle EnsureCorrectSocialHandle(SocialHandle oldHandle, SocialHandle newHandle)
		{
			var username = newHandle?.Username?.Trim().TrimStart('@');
			if (string.IsNullOrEmpty(username))
				return null;

			if (oldHandle?.Username == username)
				return oldHandle;

			return new SocialHandle { Username = username };
		}

		/// <summary>
		/// Sets the follow flag and moves the follower count with it; only an editable page changes.
		/// </summary>
		public void SetFollowState(IReadonlyFAPage fAPage, bool userFollows)
		{
			if (fAPage is not FAPage page || page.UserFollows == userFollows)
				return;

			page.UserFollows = userFollows;
			page.FollowersCount = Math.Max(0, page.FollowersCount + (userFollows ? 1 : -1));
		}

		public async Task ToggleFollowAsync(IReadonlyFAPage fAPage, CancellationToken cancellationToken)
		{
			var wasFollowing = fAPage.UserFollows;
			await _faPagesService.ToggleFollowAsync(fAPage.Id, wasFollowing, cancellationToken);

			var changed = fAPage.Clone();
			SetFollowState(changed, !wasFollowing);
			_messenger.Publish(new FAPageMessage(this, changed, FAPageMessageUpdateAction.ChangedMembershipOrFollow));
			_messenger.Publish(new EntityFollowChangeMessage(this, fAPage.Id, !wasFollowing));
		}

		public async Task LikeAsync(IReadonlyFAPage fAPage, CancellationToken cancellationToken)
		{
			var wasLiked = fAPage.UserLikes;
			await _faPagesService.ToggleLikeAsync(fAPage.Id, wasLiked, cancellationToken);

			var changed = fAPage.Clone();
			changed.UserLikes = !wasLiked;
			changed.LikeCount = Math.Max(0, changed.LikeCount + (wasLiked ? -1 : 1));
			_messenger.Publish(new FAPageMessage(this, changed, FAPageMessageUpdateAction.ChangedContent));
		}
	}
}
