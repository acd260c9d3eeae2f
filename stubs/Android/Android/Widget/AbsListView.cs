// Stand-in for Mono.Android (no Android workload here): Android.Widget.AbsListView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public abstract partial class AbsListView : AdapterView
{
    public AbsListView(Context context)
        : base(context)
    {
    }

    public AbsListView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AbsListView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public AbsListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// This stub drops the listener, so it is never called, while Android calls it as the list
    /// scrolls.
    /// </summary>
    public void SetOnScrollListener(IOnScrollListener l)
    {
    }

    public virtual void InvalidateViews()
    {
    }
}
