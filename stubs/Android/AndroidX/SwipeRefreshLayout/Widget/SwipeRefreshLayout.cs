// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.SwipeRefreshLayout.Widget;

/// <summary>
/// No refresh state or listener here, unlike AndroidX's pull-to-refresh layout.
/// </summary>
public class SwipeRefreshLayout : global::Android.Views.ViewGroup
{
    public SwipeRefreshLayout(Context context)
        : base(context)
    {
    }

    public SwipeRefreshLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public SwipeRefreshLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
