using RenvaRex.Core.Models.FAPages;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.FAPages.Utils;

/// <summary>
/// Announces that a page was created, updated or deleted. An update can name what changed in
/// UpdateAction; messages built from a plain action leave it null.
/// </summary>
public class FAPageMessage : MvxMessage
{
    public FAPage Page { get; }

    public FAPageMessageAction Action { get; }

    public FAPageMessageUpdateAction? UpdateAction { get; }

    public FAPageMessage(object sender, FAPage page, FAPageMessageAction action)
        : base(sender)
    {
        Page = page;
        Action = action;
    }

    public FAPageMessage(object sender, FAPage page, FAPageMessageUpdateAction updateAction)
        : base(sender)
    {
        Page = page;
        Action = FAPageMessageAction.Updated;
        UpdateAction = updateAction;
    }
}
