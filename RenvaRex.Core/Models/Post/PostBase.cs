/*
 * Holds the fields every post kind shares and turns them into the two forms other code uses.
 * GetFeedItem copies them into a FeedItem for the feed, and Clone makes a copy whose lists can be
 * edited without touching the original. Location and HasLocation have no field of their own: they
 * read and write LocationInfo.Coordinates and are left out of JSON, so the position is serialized
 * only inside LocationInfo.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.Comments.Utils;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// The fields every kind of post shares. Subclasses add their own and override GetFeedItem and
/// Clone to carry them.
/// </summary>
public class PostBase : IPost, IIdentityEntity, ILikeableEntity
{
    public PostBase()
    {
    }

    public PostBase(string userId)
    {
        UserId = userId;
    }

    public string Id { get; set; }

    public string UserId { get; set; }

    /// <summary>
    /// Each subclass overrides this with its own default EntityType, so a new instance knows its
    /// kind before any data is set.
    /// </summary>
    public virtual EntityType Type { get; set; }

    public string IdentityId { get; set; }
    public string IdentityName { get; set; }
    public Media IdentityImage { get; set; }
    public EntityType IdentityType { get; set; }
    public MembershipLevels IdentityAccountLevel { get; set; }

    public string Title { get; set; }

    public RichText RichDescription { get; set; }

    public IList<Media> Media { get; set; }

    public IList<CommentSmall> Comments { get; set; }

    public IList<FAEntity> HighlightedUsers { get; set; }

    public bool IsFavorite { get; set; }
    public bool LikeFlag { get; set; }
    public int LikesCount { get; set; }
    public int CommentsCount { get; set; }
    public int ShareCount { get; set; }
    public bool DisallowComments { get; set; }
    public bool DisallowLikes { get; set; }

    public LocationInfo LocationInfo { get; set; }

    /// <summary>
    /// The post's position, kept in LocationInfo.Coordinates; setting a point without both parts
    /// clears it.
    /// </summary>
    [JsonIgnore]
    public Point Location
    {
        get => LocationInfo?.Coordinates?.ToPoint();
        set
        {
            // A null point, or one missing its latitude or its longitude, removes the coordinates
            // but keeps the LocationInfo object. When there is no LocationInfo, nothing is
            // cleared.
            if (value?.Latitude == null || value.Longitude == null)
            {
                if (LocationInfo != null)
                    LocationInfo.Coordinates = null;
                return;
            }

            // A LocationInfo is created only when a complete point arrives.
            LocationInfo ??= new LocationInfo();
            LocationInfo.Coordinates = value.ToCoordinate();
        }
    }

    public LocationPrivacy LocationPrivacy { get; set; }

    /// <summary>
    /// True when the post has a real (non 0, 0) position.
    /// </summary>
    [JsonIgnore]
    public bool HasLocation => LocationInfo?.Coordinates != null && !LocationInfo.Coordinates.IsEmpty;

    public IdDescriptionWithLocation<string> BodyOfWater { get; set; }

    public Privacy Privacy { get; set; }

    public IdDescription<string> Community { get; set; }
    public EntityType? CommunityType { get; set; }

    /// <summary>
    /// Null for plain posts; PostShare overrides it to give the embedded post's type.
    /// </summary>
    public virtual EntityType? EmbeddedPostType => null;

    public IList<GearSummary> UsedTackleGear { get; set; }

    public IList<string> Notes { get; set; }
    public string FirstNote { get; set; }

    public bool StaffPick { get; set; }
    public bool StaffPicked { get; set; }

    public bool IsFollowingUser { get; set; }
    public bool IsDeleted { get; set; }

    public long CreationDate { get; set; }
    public long? UpdateDate { get; set; }
    public long? InsertionDate { get; set; }
    public long? DeleteDate { get; set; }

    /// <summary>
    /// Null until the server has finished processing the post.
    /// </summary>
    public long? PublishedDate { get; set; }

    /// <summary>
    /// Derived, not stored, and left out of JSON. It turns true once PublishedDate has any value, 0
    /// included.
    /// </summary>
    [JsonIgnore]
    public bool IsPublished => PublishedDate.HasValue;

    public string ResponseId { get; set; }

    /// <summary>
    /// The feed form of the post, carrying the shared fields.
    /// </summary>
    public virtual FeedItem GetFeedItem()
    {
        // Comments are copied into a new list, but Media is handed over as the same list, so
        // changes to the feed item's media list show up in the post. Location is computed once
        // here and does not follow later changes. DateTime starts as CreationDate, which Report
        // replaces. Only the count of used gear is carried.
        return new FeedItem
        {
            Id = Id,
            UserId = UserId,
            Type = Type,
            Title = Title,
            Media = Media,
            RichDescription = RichDescription,
            Location = LocationInfo?.Coordinates?.ToPoint(),
            LocationInfo = LocationInfo,
            Comments = Comments?.ToList(),
            IsFavorite = IsFavorite,
            LikeFlag = LikeFlag,
            LikesCount = LikesCount,
            CommentsCount = CommentsCount,
            ShareCount = ShareCount,
            DisallowComments = DisallowComments,
            DisallowLikes = DisallowLikes,
            DateTime = CreationDate,
            CreationDate = CreationDate,
            UpdateDate = UpdateDate,
            IdentityAccountLevel = IdentityAccountLevel,
            IdentityName = IdentityName,
            IdentityId = IdentityId,
            IdentityImage = IdentityImage,
            IdentityType = IdentityType,
            Privacy = Privacy,
            Community = Community,
            CommunityType = CommunityType,
            IsPublished = IsPublished,
            UsedTackleGearCount = UsedTackleGear?.Count ?? 0,
            ResponseId = ResponseId,
        };
    }

    /// <summary>
    /// A shallow copy with its own media, comment and gear lists.
    /// </summary>
    public virtual PostBase Clone()
    {
        // MemberwiseClone keeps the runtime type but copies references, so the lists and
        // LocationInfo are replaced here. RichDescription, Privacy, BodyOfWater, Notes and
        // HighlightedUsers stay shared, as do subclass lists such as FishingSpot's species, since
        // FishingSpot does not override Clone.
        var clone = (PostBase)MemberwiseClone();
        clone.Media = Media?.ToList();
        clone.Comments = Comments?.ToList();
        clone.UsedTackleGear = UsedTackleGear?.ToList();
        clone.LocationInfo = LocationInfo?.Clone();
        return clone;
    }
}
