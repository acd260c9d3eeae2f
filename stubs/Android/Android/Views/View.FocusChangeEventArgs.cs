// Stand-in for Mono.Android (no Android workload here): Android.Views.View.FocusChangeEventArgs.

namespace Android.Views;

public partial class View
{
    public class FocusChangeEventArgs : EventArgs
    {
        public FocusChangeEventArgs(bool hasFocus)
        {
            HasFocus = hasFocus;
        }

        public bool HasFocus { get; }
    }
}
