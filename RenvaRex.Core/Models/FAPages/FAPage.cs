/*
 * Holds a business page as it is loaded and edited: profile, contact, address, social handles,
 * counts and the signed-in user's relation to it. Clone gives an editable copy whose Tags and
 * Pages lists can change without touching the original, while nested objects such as hours,
 * handles, photos and the owner stay shared. ToCommunity presents the page as a Community so it
 * can be picked as a place to post.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.UserProfile;

namespace RenvaRex.Core.Models.FAPages
{
    /// <summary>
    /// An editable business page, with the current user's relation to it.
    /// </summary>
    public class FAPage : IReadonlyFAPage, IProfilePhoto, ICoverPhoto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string PrimaryService { get; set; }
        public Media ProfilePhoto { get; set; }
        public Media CoverPhoto { get; set; }
        public RichText RichDescription { get; set; }
        public List<string> Tags { get; set; }
        public IList<IdDescription<int>> Pages { get; set; }

        public TypeOfBusinessHours TypeOfBusinessHours { get; set; }
        public FAPageCustomBusinessHours CustomBusinessHours { get; set; }

        public Point Location { get; set; }
        public string LocalUri { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public IdDescriptionWithAbbreviation<long> Country { get; set; }
        public IdDescriptionWithAbbreviation<long> State { get; set; }
        public IdDescription<long> Area { get; set; }
        public string CityName { get; set; }
        public string ZipCode { get; set; }

        public string Email { get; set; }
        public string ContactName { get; set; }
        public string MobileNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string FaxNumber { get; set; }

        public string WebsiteUrl { get; set; }
        public SocialHandle FacebookHandle { get; set; }
        public SocialHandle SolroLinHandle { get; set; }
        public SocialHandle InstagramHandle { get; set; }
        public SocialHandle YouTubeHandle { get; set; }
        public SocialHandle TwitterHandle { get; set; }
        public SocialHandle TikTokHandle { get; set; }

        public int LikeCount { get; set; }
        public int PostCount { get; set; }
        public int FollowersCount { get; set; }

        public bool UserLikes { get; set; }
        public bool UserFollows { get; set; }
        public MembershipState Membership { get; set; }
        public FAPageAdminMember Owner { get; set; }
        public bool IsFavorite { get; set; }

        public int Version { get; set; }
        public string ResponseId { get; set; }

        /// <summary>
        /// Type has no setter and always returns EntityType.Page.
        /// </summary>
        public EntityType Type => EntityType.Page;

        /// <summary>
        /// A shallow copy: the tag and page lists are new, other objects are shared with the
        /// original.
        /// </summary>
        public FAPage Clone()
        {
            // MemberwiseClone copies every field, so value fields become independent while
            // reference fields still point at the original's objects.
            var clone = (FAPage)MemberwiseClone();
            // Tags and Pages get new lists holding the same items, so adding or removing entries
            // in the copy leaves the original's lists unchanged; a null list stays null.
            clone.Tags = Tags?.ToList();
            clone.Pages = Pages?.ToList();
            return clone;
        }

        /// <summary>
        /// A page accepts every post type.
        /// </summary>
        public Community ToCommunity()
        {
            // Tags is passed as the same list rather than a copy, so changing the community's tags
            // also changes the page's.
            return new Community
            {
                Id = Id,
                Name = Name,
                Type = EntityType.Page,
                ProfilePhoto = ProfilePhoto,
                Tags = Tags,
                Membership = Membership,
                AllowedPostTypes = AllowedPostTypes.AllPostTypes
            };
        }
    }
}
