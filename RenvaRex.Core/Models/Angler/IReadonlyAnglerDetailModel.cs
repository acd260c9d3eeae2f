/*
 * Gives read access to an angler's profile: identity, images, follow and block state, counts,
 * personal and location details, and social handles. The six social handles are the only members
 * with setters; every other member is get-only. Bio and City are marked Obsolete, and RichBio and
 * CityName are separate members beside them. MemberSince and UpdateDate are longs, and UpdateDate
 * is nullable.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.UserProfile;
using System;

namespace RenvaRex.Core.Models.Angler
{
	public interface IReadonlyAnglerDetailModel : IId
    {
		Media ProfileImage { get; }
		Media? CoverImage { get; }
		bool IsFollowing { get; }
		bool IsBlocked { get; }
		MembershipLevels AccountLevel { get; }
		int FollowerCount { get; }
		int FollowingCount { get; }
		string Url { get; }
		[Obsolete] string? Bio { get; }
		RichText? RichBio { get; }
		string? BirthDate { get; }
		string? FirstName { get; }
		string? LastName { get; }
		IdDescription<int>? SkillLevel { get; }
		IdDescription<int>? Gender { get; }
		string? Address1 { get; }
		string? Address2 { get; }
		[Obsolete] string? City { get; }
		string? CityName { get; }
		string? State { get; }
		string? Country { get; }
		string? Location { get; }
		string UserName { get; }
		AttributedText? FullName { get; }
		long MemberSince { get; }
		long? UpdateDate { get; }
		string ResponseId { get; }
		SocialHandle? FacebookHandle { get; set; }
		SocialHandle? SolroLinHandle { get; set; }
		SocialHandle? TikTokHandle { get; set; }
		SocialHandle? InstagramHandle { get; set; }
		SocialHandle? YouTubeHandle { get; set; }
		SocialHandle? TwitterHandle { get; set; }
	}
}
