// Stand-in for Mono.Android (no Android workload here): Android.Widget.Orientation.

namespace Android.Widget;

public enum Orientation
{
    Horizontal = 0,
    Vertical = 1,
}
