// Stand-in for Mono.Android (no Android workload here): the window manager behind IWindowManager (its class is hidden on Android) for an Activity to hand out.

namespace Android.Views;

/// <summary>A screen of no size: an empty display and empty window metrics.</summary>
public sealed class WindowManager : Java.Lang.Object, IWindowManager
{
    public Display DefaultDisplay { get; } = new();

    public WindowMetrics CurrentWindowMetrics { get; } = new();
}
