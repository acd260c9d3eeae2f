// Stand-in for Mono.Android (no Android workload here): Android.Views.SurfaceView.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views;

public partial class SurfaceView : View
{
    public SurfaceView(Context context)
        : base(context)
    {
    }

    /// <summary>
    /// View's constructors here drop attrs and styles, unlike Android's, which apply them.
    /// </summary>
    public SurfaceView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
