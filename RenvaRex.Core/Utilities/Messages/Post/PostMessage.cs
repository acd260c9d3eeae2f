using RenvaRex.Core.Models.Post;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages.Post
{
    /// <summary>
    /// Sent after a post was created, updated or deleted. For a delete, Post may be an empty post
    /// that carries only the id and type.
    /// </summary>
    public class PostMessage : MvxMessage
    {
        public enum Action
        {
            Create,
            Update,
            Delete
        }

        public PostMessage(object sender, Action postAction, PostBase post)
            : base(sender)
        {
            PostAction = postAction;
            Post = post;
        }

        public Action PostAction { get; }

        public PostBase Post { get; }
    }
}
