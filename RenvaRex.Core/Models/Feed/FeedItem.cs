namespace RenvaRex.Core.Models.Feed
{
    using System.Collections.Generic;
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Common;
    using RenvaRex.Core.Models.FishSpecies;
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Models.Post;
    using RenvaRex.Core.Models.Reviews;
    using RenvaRex.Core.Models.RichEditor;
    using RenvaRex.Core.Models.Text;
    using RenvaRex.Core.ViewModels.Comments.Utils;

    /// <summary>
    /// One entry of a feed as the server sends it: a post summary, an ad or a review prompt. Two
    /// items are equal when their Ids are.
    /// </summary>
    public class FeedItem : IPost, IIdentityEntity
    {
        public string Id { get; set; }

        public string UserId { get; set; }

        public EntityType Type { get; set; }

        /// <summary>
        /// For recommendation entries, the kind of entity recommended.
        /// </summary>
        public EntityType? EntityType { get; set; }

        public string Title { get; set; }

        public RichText RichDescription { get; set; }

        public IList<Media> Media { get; set; }

        public Media MapImage { get; set; }

        public Point Location { get; set; }

        public LocationInfo LocationInfo { get; set; }

        public string LocationType { get; set; }

        public IList<CommentSmall> Comments { get; set; }

        public bool IsFavorite { get; set; }
        public bool LikeFlag { get; set; }
        public int LikesCount { get; set; }
        public int CommentsCount { get; set; }
        public int ShareCount { get; set; }
        public bool DisallowComments { get; set; }
        public bool DisallowLikes { get; set; }

        public string FishSpecies { get; set; }
        public List<IdDescriptionWithPhoto<string>> PostFishSpecies { get; set; }
        public int FishSpeciesCount { get; set; }
        public int UsedTackleGearCount { get; set; }

        /// <summary>
        /// The date shown for the post: the capture time for catches, otherwise the creation date.
        /// </summary>
        public long DateTime { get; set; }
        public long CreationDate { get; set; }
        public long? UpdateDate { get; set; }

        public string IdentityId { get; set; }
        public string IdentityName { get; set; }
        public Media IdentityImage { get; set; }
        public EntityType IdentityType { get; set; }
        public MembershipLevels IdentityAccountLevel { get; set; }

        public Privacy Privacy { get; set; }
        public IdDescription<string> Community { get; set; }
        public EntityType? CommunityType { get; set; }

        public EntityType? EmbeddedPostType { get; set; }

        /// <summary>
        /// For a share, the post it shares.
        /// </summary>
        public FeedItem EmbeddedPost { get; set; }

        public bool IsPublished { get; set; }

        public AdvertisementType? AdvertisementType { get; set; }

        public string ResponseId { get; set; }

        /// <summary>
        /// The post this item was made from while it is still uploading; never sent by the server.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public PostBase LocalPostDetail { get; set; }

        /// <summary>
        /// The entities a review prompt asks about.
        /// </summary>
        public IList<FeedItemReviewable> Reviewables { get; set; }

        public override bool Equals(object obj) => obj is FeedItem other && other.Id == Id;

        public override int GetHashCode() => Id?.GetHashCode() ?? 0;
    }
}
