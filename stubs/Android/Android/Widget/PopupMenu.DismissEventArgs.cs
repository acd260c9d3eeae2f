// Stand-in for Mono.Android (no Android workload here): Android.Widget.PopupMenu.DismissEventArgs.

namespace Android.Widget;

public partial class PopupMenu
{
    public class DismissEventArgs : EventArgs
    {
        public DismissEventArgs(PopupMenu menu)
        {
            Menu = menu;
        }

        public PopupMenu Menu { get; }
    }
}
