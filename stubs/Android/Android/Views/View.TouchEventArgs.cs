// Stand-in for Mono.Android (no Android workload here): Android.Views.View.TouchEventArgs.

namespace Android.Views;

public partial class View
{
    public class TouchEventArgs : EventArgs
    {
        public TouchEventArgs(bool handled, MotionEvent e)
        {
            Handled = handled;
            Event = e;
        }

        public bool Handled { get; set; }

        public MotionEvent Event { get; }
    }
}
