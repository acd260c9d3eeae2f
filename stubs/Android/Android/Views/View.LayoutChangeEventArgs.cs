// Stand-in for Mono.Android (no Android workload here): Android.Views.View.LayoutChangeEventArgs.

namespace Android.Views;

public partial class View
{
    public class LayoutChangeEventArgs : EventArgs
    {
        public LayoutChangeEventArgs(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
        {
            V = v;
        }

        public View V { get; }
    }
}
