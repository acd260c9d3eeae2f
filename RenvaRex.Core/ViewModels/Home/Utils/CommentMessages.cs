/*
 * Two enums naming comment changes: a reply added or deleted, and a comment created, updated or
 * deleted.
 */
using RenvaRex.Core.Messages;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Home.Utils;

public enum CommentUpdateAction
{
    AddedReply,
    DeletedReply
}

public enum CommentMessageAction
{
    Created,
    Updated,
    Deleted
}
