// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ConstraintLayout.Widget.ConstraintLayout, a view group that keeps its children (no constraints are solved).
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.ConstraintLayout.Widget;

public class ConstraintLayout : global::Android.Views.ViewGroup
{
    public ConstraintLayout(Context context)
        : base(context)
    {
    }

    public ConstraintLayout(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
