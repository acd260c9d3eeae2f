using RenvaRex.Core.Utilities.Menu;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// A context menu shown as a bottom sheet.
    /// </summary>
    public interface IBottomContextMenu
    {
        void Show(MenuArgs contextMenuArgs);

        void Hide();
    }
}
