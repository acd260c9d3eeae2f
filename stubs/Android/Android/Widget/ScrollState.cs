// Stand-in for Mono.Android (no Android workload here): Android.Widget.ScrollState, how a list is scrolling.

namespace Android.Widget;

public enum ScrollState
{
    Idle = 0,
    TouchScroll = 1,
    Fling = 2,
}
