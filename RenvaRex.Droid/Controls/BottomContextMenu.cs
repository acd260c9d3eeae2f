/*
 * Presents menu items as a modal bottom sheet. Show builds a new sheet fragment holding the
 * arguments, lets subclasses set icons, then displays it through the injected fragment manager.
 * Hide dismisses the sheet made by the latest Show, so Show must run first.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Droid.Utilities;

namespace RenvaRex.Droid.Controls
{
    public class BottomContextMenu : IBottomContextMenu
    {
        protected IMvxSupportFragmentManagerContext _supportFragmentManagerContext;
        protected BottomContextMenuSheetFragment _bottomSheetFragment;
 
        public BottomContextMenu(IMvxSupportFragmentManagerContext supportFragmentManagerContext)
        {
            _supportFragmentManagerContext = supportFragmentManagerContext;
        }

        /// <summary>
        /// Hook run after the sheet gets its arguments and before it is shown; it does nothing
        /// here.
        /// </summary>
        protected virtual void SetIcons(MenuArgs contextMenuArgs)
        {
        }

        public void Hide()
        {
            _bottomSheetFragment.Dismiss();
        }
        public void Show(MenuArgs contextMenuArgs)
        {
            _bottomSheetFragment = new BottomContextMenuSheetFragment
            {
                MenuArgs = contextMenuArgs
            };
            SetIcons(contextMenuArgs);
            _bottomSheetFragment.Show(_supportFragmentManagerContext.FragmentManager, "modal");
        }
    }
}
