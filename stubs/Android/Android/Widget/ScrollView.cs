// Stand-in for Mono.Android (no Android workload here): Android.Widget.ScrollView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class ScrollView : FrameLayout
{
    public ScrollView(Context context)
        : base(context)
    {
    }

    public ScrollView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Jumps straight to the position here, unlike Android, which animates the scroll.
    /// </summary>
    public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
}
