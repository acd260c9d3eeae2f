// Stand-in for Mono.Android (no Android workload here): Android.Widget.Filter.

namespace Android.Widget;

public abstract class Filter : Java.Lang.Object
{
}
