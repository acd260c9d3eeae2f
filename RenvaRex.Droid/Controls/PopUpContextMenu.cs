using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Droid.Utilities;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// Context menu shown as a pop-up over the view that the pop-up context holds (the view last
    /// tapped). An entry's action runs when it is tapped; ShowAsync gives back the tapped entry, or
    /// null when the menu closes without one. A pop-up menu has no title, so none is shown. A new
    /// menu closes the one still open.
    /// </summary>
    public class PopUpContextMenu : IContextMenu
    {
        protected readonly IMvxPopUpContext _popUpContext;
        protected readonly ILog _log;
        private PopupMenu _popupMenu;

        public PopUpContextMenu(IMvxPopUpContext popUpContext, ILog log)
        {
            _popUpContext = popUpContext;
            _log = log;
        }

        public void Show(MenuArgs contextMenuArgs)
        {
            var items = contextMenuArgs?.Items?.ToList() ?? new List<MenuItem>();
            var popupMenu = Open(items.Select(i => i.Title));
            if (popupMenu == null)
            {
                return;
            }

            popupMenu.MenuItemClick += (sender, e) =>
            {
                try
                {
                    items[e.Item.ItemId].Action?.Invoke();
                }
                catch (Exception exception)
                {
                    _log.Exception(exception);
                }
            };
            popupMenu.Show();
        }

        public void Hide()
        {
            _popupMenu?.Dismiss();
        }

        public Task<AsyncMenuItem> ShowAsync(string title, IEnumerable<AsyncMenuItem> items)
        {
            var entries = items?.ToList() ?? new List<AsyncMenuItem>();
            var popupMenu = Open(entries.Select(i => i.Title));
            if (popupMenu == null)
            {
                return Task.FromResult<AsyncMenuItem>(null);
            }

            var choice = new TaskCompletionSource<AsyncMenuItem>();
            popupMenu.MenuItemClick += (sender, e) => choice.TrySetResult(entries[e.Item.ItemId]);
            popupMenu.DismissEvent += (sender, e) => choice.TrySetResult(null);
            popupMenu.Show();
            return choice.Task;
        }

        /// <summary>
        /// Each entry's id is its position, so a tap finds its entry again.
        /// </summary>
        private PopupMenu Open(IEnumerable<string> titles)
        {
            var anchor = _popUpContext.Control;
            if (anchor == null)
            {
                _log.Error("No view to show the pop-up menu over.");
                return null;
            }

            _popupMenu?.Dismiss();
            _popupMenu = new PopupMenu(anchor.Context, anchor);
            var index = 0;
            foreach (var title in titles)
            {
                _popupMenu.Menu.Add(0, index, index, title);
                index++;
            }
            return _popupMenu;
        }
    }
}
