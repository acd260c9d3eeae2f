// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.GridLayoutManager.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.RecyclerView.Widget;

public partial class GridLayoutManager : LinearLayoutManager
{
    public GridLayoutManager(Context context, int spanCount)
        : base(context)
    {
        SpanCount = spanCount;
    }

    public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout)
        : base(context, orientation, reverseLayout)
    {
        SpanCount = spanCount;
    }

    /// <summary>
    /// The attributes are ignored, so SpanCount stays 1; AndroidX reads it from them.
    /// </summary>
    public GridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public virtual int SpanCount { get; set; } = 1;

    /// <summary>
    /// Null until set in this stub; AndroidX starts with a lookup that gives each item span 1.
    /// </summary>
    public virtual SpanSizeLookup GetSpanSizeLookup() => _spanSizeLookup;

    public virtual void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup)
    {
        _spanSizeLookup = spanSizeLookup;
    }

    SpanSizeLookup _spanSizeLookup;
}
