using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Messages
{
    /// <summary>
    /// Sent when the user starts or stops following an entity.
    /// </summary>
    public class EntityFollowChangeMessage : MvxMessage
    {
        public EntityFollowChangeMessage(object sender, string id, bool isFollowing)
            : base(sender)
        {
            Id = id;
            IsFollowing = isFollowing;
        }

        public string Id { get; }

        public bool IsFollowing { get; }
    }
}
