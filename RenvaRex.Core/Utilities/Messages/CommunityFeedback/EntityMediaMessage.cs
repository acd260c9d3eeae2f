/*
 * Carries one add or remove of an entity's media to MvvmCross messenger subscribers. Both
 * constructors end in the list form, so subscribers always read MediaList.
 */
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages.CommunityFeedback;

/// <summary>
/// Sent when media were added to or removed from an entity's community gallery.
/// </summary>
public class EntityMediaMessage : MvxMessage
{
    public EntityMediaMessage(object sender, EntityMediaOperation operation, string entityId, IReadOnlyList<Media> mediaList)
        : base(sender)
    {
        Operation = operation;
        EntityId = entityId;
        MediaList = mediaList;
    }

    /// <summary>
    /// Wraps the single media in a one-item array; a null media gives a list holding one null, not
    /// an empty list.
    /// </summary>
    public EntityMediaMessage(object sender, EntityMediaOperation operation, string entityId, Media media)
        : this(sender, operation, entityId, new[] { media })
    {
    }

    public EntityMediaOperation Operation { get; }

    public string EntityId { get; }

    public IReadOnlyList<Media> MediaList { get; }
}
