// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.CoordinatorLayout.Widget;

public partial class CoordinatorLayout : ViewGroup
{
    /// <summary>
    /// Unlike AndroidX, this stub never consults its children's behaviors or anchors.
    /// </summary>
    public CoordinatorLayout(Context context)
        : base(context)
    {
    }

    public CoordinatorLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
