/*
 * Wraps another post as a share. The feed item and the clone each carry their own copy of the
 * embedded post, made by that post's own GetFeedItem or Clone override, so its subtype fields
 * survive.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A share of another post, which it embeds.
/// </summary>
public class PostShare : PostBase
{
    public override EntityType Type { get; set; } = EntityType.PostShare;

    public PostBase EmbeddedPost { get; set; }

    public override EntityType? EmbeddedPostType => EmbeddedPost?.Type;

    public override Feed.FeedItem GetFeedItem()
    {
        var feedItem = base.GetFeedItem();
        feedItem.EmbeddedPostType = EmbeddedPostType;
        feedItem.EmbeddedPost = EmbeddedPost?.GetFeedItem();
        return feedItem;
    }

    public override PostBase Clone()
    {
        var clone = (PostShare)base.Clone();
        clone.EmbeddedPost = EmbeddedPost?.Clone();
        return clone;
    }
}
