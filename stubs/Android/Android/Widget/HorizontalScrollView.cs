// Stand-in for Mono.Android (no Android workload here): Android.Widget.HorizontalScrollView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class HorizontalScrollView : FrameLayout
{
    public HorizontalScrollView(Context context)
        : base(context)
    {
    }

    public HorizontalScrollView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>No flinging here: the view stays where it is.</summary>
    public virtual void Fling(int velocityX)
    {
    }
}
