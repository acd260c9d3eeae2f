// Stand-in for Mono.Android (no Android workload here): Android.Views.IWindowManager, the window manager of an activity.

namespace Android.Views;

public interface IWindowManager : Android.Runtime.IJavaObject
{
    Display DefaultDisplay { get; }

    WindowMetrics CurrentWindowMetrics { get; }
}
