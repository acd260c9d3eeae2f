/*
 * Holds the signed-in user's editable profile and converts it into an angler profile model. The
 * social handles may start out null, and EnsureSocialHandlesInitialized fills them in before
 * editing. GetAnglerDetailModel copies the profile fields but leaves out email, phone,
 * verification flags, region, follower-free extras such as fishing styles and methods, and passes
 * the location only as names.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Models.UserProfile;

/// <summary>
/// The signed-in user's own editable profile.
/// </summary>
public class UserProfileModel : ILinks
{
    public string Id { get; set; }
    public string UserName { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public bool EmailConfirmed { get; set; }
    public string PhoneNumber { get; set; }
    public bool PhoneNumberConfirmed { get; set; }
    public bool IsAccountVerified { get; set; }
    public Media ProfileImage { get; set; }
    public Media CoverImage { get; set; }
    public string Bio { get; set; }
    /// <summary>
    /// Kept as text and copied as is into the angler profile.
    /// </summary>
    public string BirthDate { get; set; }
    public IdDescription<int> Gender { get; set; }
    public IdDescription<int> SkillLevel { get; set; }
    public IList<IdDescription<int>> FishingStyles { get; set; }
    public IList<IdDescription<int>> FishingMethod { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string CityName { get; set; }
    /// <summary>
    /// Only the state and country names from this location reach the angler profile.
    /// </summary>
    public LocationInfo LocationInfo { get; set; }
    public FishingRegionModel Region { get; set; }
    public int FollowerCount { get; set; }
    public int FollowingCount { get; set; }

    /// <summary>
    /// Becomes Url in the model built by GetAnglerDetailModel.
    /// </summary>
    public string WebsiteUrl { get; set; }
    public SocialHandle FacebookHandle { get; set; }
    public SocialHandle SolroLinHandle { get; set; }
    public SocialHandle InstagramHandle { get; set; }
    public SocialHandle YouTubeHandle { get; set; }
    public SocialHandle TwitterHandle { get; set; }
    public SocialHandle TikTokHandle { get; set; }

    /// <summary>
    /// Gives every missing social handle an empty one, so the links editor can write into them.
    /// </summary>
    public void EnsureSocialHandlesInitialized()
    {
        // Only null handles are replaced, so existing handles keep their usernames.
        FacebookHandle ??= new SocialHandle();
        SolroLinHandle ??= new SocialHandle();
        InstagramHandle ??= new SocialHandle();
        YouTubeHandle ??= new SocialHandle();
        TwitterHandle ??= new SocialHandle();
        TikTokHandle ??= new SocialHandle();
    }

    /// <summary>
    /// The user's own profile as an angler profile; following and blocked are always false.
    /// </summary>
    public AnglerDetailModel GetAnglerDetailModel()
    {
#pragma warning disable CS0612
        // FullName trims the joined names: "Ann" with a null last name gives "Ann", and two nulls
        // give an empty string. City and CityName both take CityName. State and Country are null
        // when LocationInfo, or its State or Country, is missing.
        return new AnglerDetailModel
        {
            Id = Id,
            ProfileImage = ProfileImage,
            CoverImage = CoverImage,
            FollowerCount = FollowerCount,
            FollowingCount = FollowingCount,
            Url = WebsiteUrl,
            Bio = Bio,
            BirthDate = BirthDate,
            FirstName = FirstName,
            LastName = LastName,
            FullName = $"{FirstName} {LastName}".Trim(),
            SkillLevel = SkillLevel,
            Gender = Gender,
            Address1 = Address1,
            Address2 = Address2,
            City = CityName,
            CityName = CityName,
            State = LocationInfo?.State?.Name,
            Country = LocationInfo?.Country?.Name,
            UserName = UserName,
            FacebookHandle = FacebookHandle,
            SolroLinHandle = SolroLinHandle,
            InstagramHandle = InstagramHandle,
            YouTubeHandle = YouTubeHandle,
            TwitterHandle = TwitterHandle,
            TikTokHandle = TikTokHandle
        };
#pragma warning restore CS0612
    }
}
