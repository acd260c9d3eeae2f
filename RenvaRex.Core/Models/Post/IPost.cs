using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Comments.Utils;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// What a post shows wherever it appears, whether it is a full post model or a feed item.
/// </summary>
public interface IPost : IId
{
    EntityType Type { get; }

    string IdentityId { get; }
    string IdentityName { get; }
    Media IdentityImage { get; }
    EntityType IdentityType { get; }
    MembershipLevels IdentityAccountLevel { get; }

    IdDescription<string> Community { get; }
    EntityType? CommunityType { get; }

    /// <summary>
    /// The type of the shared post, for shares only.
    /// </summary>
    EntityType? EmbeddedPostType { get; }

    LocationInfo LocationInfo { get; }

    IList<CommentSmall> Comments { get; }
    int CommentsCount { get; }
    int LikesCount { get; }
    int ShareCount { get; }
    bool DisallowLikes { get; }

    bool IsPublished { get; }
}
