// Stand-in for Mono.Android (no Android workload here): Android.Widget.Filter; InvokeFilter filters and publishes at once (there is no worker thread here).
using Java.Lang;

namespace Android.Widget;

public abstract partial class Filter : Java.Lang.Object
{
    protected abstract FilterResults PerformFiltering(ICharSequence constraint);

    protected abstract void PublishResults(ICharSequence constraint, FilterResults results);

    public void InvokeFilter(ICharSequence constraint) => PublishResults(constraint, PerformFiltering(constraint));
}
