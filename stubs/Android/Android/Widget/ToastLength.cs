// Stand-in for Mono.Android (no Android workload here): Android.Widget.ToastLength.

namespace Android.Widget;

public enum ToastLength
{
    Short = 0,
    Long = 1,
}
