/*
 * Builds a small context menu for passing a message on and hands it to the injected context menu
 * service. Show creates a share item and, when the message has a link, a copy-link item. Each
 * item's action does its work through the sharing plugin or the clipboard service, then reports
 * that same item to the optional callback. A null message shows nothing.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.ViewModels;

namespace RenvaRex.Core.Utilities.Sharing;

/// <summary>
/// Offers the ways to pass a message on: the platform share sheet (for an invitation, the
/// platform's invite share) and copying the link. The callback gets the item the user picked.
/// </summary>
public class SharingMenu : ISharingMenu
{
    public const string ShareItemId = "share";
    public const string CopyLinkItemId = "copy_link";

    private readonly IContextMenu _contextMenu;
    private readonly ISharingPlugin _sharingPlugin;
    private readonly IClipboardService _clipboardService;

    public SharingMenu(IContextMenu contextMenu, ISharingPlugin sharingPlugin, IClipboardService clipboardService)
    {
        _contextMenu = contextMenu;
        _sharingPlugin = sharingPlugin;
        _clipboardService = clipboardService;
    }

    public void Show(BaseViewModel sender, IShareMessage message, SharingMenuMode mode, Action<MenuItem> sharedCallback = null)
    {
        if (message == null)
            return;

        var shareItem = new MenuItem { Id = ShareItemId, Title = mode == SharingMenuMode.Invite ? Strings.InviteFriends : Strings.Share };
        // The lambda captures shareItem itself, so the callback receives the same instance that
        // sits in the menu list.
        shareItem.Action = () =>
        {
            if (mode == SharingMenuMode.Invite)
                _sharingPlugin.InviteFriendsShare(message.Title, message.Message);
            else
                _sharingPlugin.ShareText(message.Message);

            sharedCallback?.Invoke(shareItem);
        };

        var items = new List<MenuItem> { shareItem };

        // A null or empty Url leaves the menu with the share item alone.
        if (!string.IsNullOrEmpty(message.Url))
        {
            var copyItem = new MenuItem { Id = CopyLinkItemId, Title = Strings.CopyLink };
            copyItem.Action = () =>
            {
                _clipboardService.AddToClipboard(message.Url);
                sharedCallback?.Invoke(copyItem);
            };
            items.Add(copyItem);
        }

        // The menu title follows the same mode test as the share item's title, so both read Invite
        // Friends or Share together.
        _contextMenu.Show(new MenuArgs
        {
            Title = mode == SharingMenuMode.Invite ? Strings.InviteFriends : Strings.Share,
            Items = items
        });
    }
}
