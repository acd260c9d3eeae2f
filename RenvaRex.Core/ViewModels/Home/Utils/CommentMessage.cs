using RenvaRex.Core.Models.Comments;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Home.Utils;

/// <summary>
/// Published when a comment was created, updated or deleted; for an update of a comment's replies
/// UpdateAction says what happened to them.
/// </summary>
public class CommentMessage : MvxMessage
{
    public CommentMessage(object sender, CommentModel comment, CommentMessageAction action, CommentUpdateAction? updateAction = null)
        : base(sender)
    {
        Comment = comment;
        Action = action;
        UpdateAction = updateAction;
    }

    public CommentModel Comment { get; }

    public CommentMessageAction Action { get; }

    public CommentUpdateAction? UpdateAction { get; }
}
