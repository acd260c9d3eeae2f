// Stand-in for Mono.Android (no Android workload here): Android.Views.WindowManagerLayoutParams, a window's flags and size.

namespace Android.Views;

public class WindowManagerLayoutParams : ViewGroup.LayoutParams
{
    public WindowManagerLayoutParams()
        : base(MatchParent, MatchParent)
    {
    }

    public WindowManagerFlags Flags { get; set; }

    public SoftInput SoftInputMode { get; set; }
}
