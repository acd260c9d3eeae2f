// Stand-in for Mono.Android (no Android workload here): Android.Views.View.LongClickEventArgs.

namespace Android.Views;

public partial class View
{
    public class LongClickEventArgs : EventArgs
    {
        public LongClickEventArgs(bool handled)
        {
            Handled = handled;
        }

        public bool Handled { get; set; }
    }
}
