/*
 * Shows a sharing menu for a message from a view model in content or invite mode, with an optional
 * callback that receives a MenuItem.
 */
using System;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.ViewModels;

namespace RenvaRex.Core.Utilities.Sharing;

public interface ISharingMenu
{
    void Show(BaseViewModel sender, IShareMessage message, SharingMenuMode mode, Action<MenuItem> sharedCallback = null);
}
