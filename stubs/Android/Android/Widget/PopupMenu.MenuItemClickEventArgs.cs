// Stand-in for Mono.Android (no Android workload here): Android.Widget.PopupMenu.MenuItemClickEventArgs.
using Android.Views;

namespace Android.Widget;

public partial class PopupMenu
{
    public class MenuItemClickEventArgs : EventArgs
    {
        public MenuItemClickEventArgs(bool handled, IMenuItem item)
        {
            Handled = handled;
            Item = item;
        }

        public bool Handled { get; set; }

        public IMenuItem Item { get; }
    }
}
