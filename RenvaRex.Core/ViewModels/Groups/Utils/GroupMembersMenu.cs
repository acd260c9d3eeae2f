/*
 * Passes every call straight to the injected IContextMenu, adding no state or logic of its own.
 * ShowAsync returns whatever menu item the context menu's task yields.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// The member actions menu, shown with the platform's context menu.
    /// </summary>
    public class GroupMembersMenu : IGroupMembersMenu
    {
        private readonly IContextMenu _contextMenu;

        public GroupMembersMenu(IContextMenu contextMenu)
        {
            _contextMenu = contextMenu;
        }

        public void Show(MenuArgs contextMenuArgs) => _contextMenu.Show(contextMenuArgs);

        public void Hide() => _contextMenu.Hide();

        public Task<AsyncMenuItem> ShowAsync(string title, IEnumerable<AsyncMenuItem> items) => _contextMenu.ShowAsync(title, items);
    }
}
