// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs.
namespace AndroidX.AppCompat.Widget;

public partial class Toolbar
{
    public class NavigationClickEventArgs : EventArgs
    {
        public NavigationClickEventArgs(bool handled)
        {
            Handled = handled;
        }

        public bool Handled { get; set; }
    }
}
