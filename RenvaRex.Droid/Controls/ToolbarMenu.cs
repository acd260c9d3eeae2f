/*
 * Fills an action-view menu item's submenu with entries and expands or collapses it. Prepare must
 * store the item before Show or Hide. Show clears old entries, adds one per item with a listener
 * that runs its action, then expands.
 */
using Android.Runtime;
using Android.Views;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;
using System;

namespace RenvaRex.Droid.Controls
{
    public class ToolbarMenu : IToolbarMenu 
    {
        private IMenuItem _menu;

        public void Prepare(IMenuItem menu)
        {
            _menu = menu;
        }
 
        public void Hide()
        {
           _menu.CollapseActionView();
        }

        public void Show(MenuArgs contextMenuArgs)
        {
            _menu.SubMenu.Clear();
            foreach (var item in contextMenuArgs.Items)
            {
                _menu.SubMenu.Add(item.Title).SetOnMenuItemClickListener(new ClickListener(item.Action));
            }
            _menu.ExpandActionView();
        }

        class ClickListener : Java.Lang.Object, IMenuItemOnMenuItemClickListener
        {
            readonly Action _click;

            public ClickListener(Action click)
            {
                _click = click;
            }

            /// <summary>
            /// Returns true to mark the click as handled; a null action is skipped.
            /// </summary>
            public bool OnMenuItemClick(IMenuItem item)
            {
                _click?.Invoke();
                return true;
            }
        }
    }
}
