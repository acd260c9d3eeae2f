using RenvaRex.Core.Utilities.Menu;

namespace RenvaRex.Core.Services;

/// <summary>
/// Shows or hides a platform context menu built from MenuArgs.
/// </summary>
public interface IContextMenu
{
    void Show(MenuArgs contextMenuArgs);
    void Hide();

    /// <summary>
    /// Shows the items as a menu and returns the one the user picked, or null when the menu closed without a choice.
    /// </summary>
    Task<AsyncMenuItem> ShowAsync(string title, IEnumerable<AsyncMenuItem> items);
}
