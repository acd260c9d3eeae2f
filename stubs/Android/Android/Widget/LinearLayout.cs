// Stand-in for Mono.Android (no Android workload here): Android.Widget.LinearLayout, a group that keeps its children (no layout pass here).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public partial class LinearLayout : ViewGroup
{
    public LinearLayout(Context context)
        : base(context)
    {
    }

    public LinearLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public Orientation Orientation { get; set; }

    /// <summary>
    /// The gravity is ignored here, unlike Android, where it sets how the children are placed.
    /// </summary>
    public void SetGravity(GravityFlags gravity)
    {
    }
}
