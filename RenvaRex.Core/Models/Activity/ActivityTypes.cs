/*
 * Numbers the activity kinds explicitly, so each member keeps its value whatever its position. No
 * members are defined for 16 and 17, so casting those integers gives unnamed values.
 */
namespace RenvaRex.Core.Models.Activity
{
	public enum ActivityTypes
	{
		Comment = 1,
		Like = 2,
		Follow = 3,
		PublishedPost = 4,
		Invite = 5,
		FriendJoined = 6,
		GroupInvitation = 7,
		GroupJoinAccepted = 8,
		GroupJoinDeclined = 9,
		GroupNewRequest = 10,
		GroupInvitationAccepted = 11,
		GroupInvitationDeclined = 12,
		GroupNewOwner = 13,
		GroupNewAdmin = 14,
		GroupPost = 15,
		FAPageNewAdmin = 18,
		FAPageNewOwner = 19,
		CommentLike = 20,
		Mention = 21,
		NewPost = 22,
		FAPagePost = 23,
		Announcement = 24,
		Ad = 25,
		Discount = 26,
		FollowingFeedNewSharedPost = 27,
		GroupNewSharedPost = 28,
		FAPageNewSharedPost = 29,
		YourPostWasShared = 30,
	}
}
