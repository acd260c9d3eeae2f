using RenvaRex.Core.Utilities.Menu;

namespace RenvaRex.Core.Services;

/// <summary>
/// Shows or hides a platform context menu built from MenuArgs.
/// </summary>
public interface IContextMenu
{
    void Show(MenuArgs contextMenuArgs);
    void Hide();
}
