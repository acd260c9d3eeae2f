// Stand-in for Mono.Android (no Android workload here): Android.Widget.RelativeLayout.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class RelativeLayout : ViewGroup
{
    public RelativeLayout(Context context)
        : base(context)
    {
    }

    public RelativeLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
