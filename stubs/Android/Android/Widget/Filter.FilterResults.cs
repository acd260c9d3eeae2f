// Stand-in for Mono.Android (no Android workload here): Android.Widget.Filter.FilterResults.

namespace Android.Widget;

public abstract partial class Filter
{
    public class FilterResults : Java.Lang.Object
    {
    }
}
