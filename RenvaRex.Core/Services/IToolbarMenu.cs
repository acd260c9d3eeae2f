using RenvaRex.Core.Utilities.Menu;

namespace RenvaRex.Core.Services;

/// <summary>
/// Shows or hides the options menu of the screen's toolbar, built from MenuArgs.
/// </summary>
public interface IToolbarMenu
{
    void Show(MenuArgs contextMenuArgs);
    void Hide();
}
