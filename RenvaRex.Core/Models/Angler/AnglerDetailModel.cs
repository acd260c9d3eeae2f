using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.UserProfile;
using System;

namespace RenvaRex.Core.Models.Angler
{
	/// <summary>
	/// An angler's profile as the service sends it. Screens opened from a list often get one with
	/// only the id, name, photo and levels filled.
	/// </summary>
	public class AnglerDetailModel : IReadonlyAnglerDetailModel
	{
		public string Id { get; set; }
		public Media ProfileImage { get; set; }
		public Media CoverImage { get; set; }
		public bool IsFollowing { get; set; }
		public bool IsBlocked { get; set; }
		public MembershipLevels AccountLevel { get; set; }
		public int FollowerCount { get; set; }
		public int FollowingCount { get; set; }
		public string Url { get; set; }
		[Obsolete] public string Bio { get; set; }
		public RichText RichBio { get; set; }
		public string BirthDate { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public IdDescription<int> SkillLevel { get; set; }
		public IdDescription<int> Gender { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		[Obsolete] public string City { get; set; }
		public string CityName { get; set; }
		public string State { get; set; }
		public string Country { get; set; }
		public string Location { get; set; }
		public string UserName { get; set; }
		public AttributedText FullName { get; set; }
		public long MemberSince { get; set; }
		public long? UpdateDate { get; set; }
		public string ResponseId { get; set; }
		public SocialHandle FacebookHandle { get; set; }
		public SocialHandle SolroLinHandle { get; set; }
		public SocialHandle TikTokHandle { get; set; }
		public SocialHandle InstagramHandle { get; set; }
		public SocialHandle YouTubeHandle { get; set; }
		public SocialHandle TwitterHandle { get; set; }

		/// <summary>
		/// Profile tabs this angler shows to others, matched by tag against Description.
		/// </summary>
		public IList<IdDescription<int>> Pages { get; set; }
	}
}
