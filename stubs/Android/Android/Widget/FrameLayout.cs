// Stand-in for Mono.Android (no Android workload here): Android.Widget.FrameLayout, a group that keeps its children (no layout pass here); the plain frame layouts inflate to.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class FrameLayout : ViewGroup
{
    public FrameLayout(Context context)
        : base(context)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
