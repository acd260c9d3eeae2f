// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.GridLayoutManager.SpanSizeLookup.
namespace AndroidX.RecyclerView.Widget;

public partial class GridLayoutManager
{
    public abstract class SpanSizeLookup : Java.Lang.Object
    {
        public abstract int GetSpanSize(int position);

        public virtual int GetSpanIndex(int position, int spanCount) => 0;

        public virtual bool SpanIndexCacheEnabled { get; set; }
    }
}
