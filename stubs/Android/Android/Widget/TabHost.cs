// Stand-in for Mono.Android (no Android workload here): Android.Widget.TabHost.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class TabHost : FrameLayout
{
    public TabHost(Context context)
        : base(context)
    {
    }

    public TabHost(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TabHost(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public TabHost(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected TabHost(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
