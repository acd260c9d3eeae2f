// Stand-in for Mono.Android (no Android workload here): Android.Views.WindowMetrics, an empty window.
using Android.Graphics;

namespace Android.Views;

public sealed class WindowMetrics : Java.Lang.Object
{
    public Rect Bounds { get; } = new();

    public WindowInsets WindowInsets { get; } = new();
}
