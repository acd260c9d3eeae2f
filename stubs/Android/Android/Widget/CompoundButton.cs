// Stand-in for Mono.Android (no Android workload here): Android.Widget.CompoundButton.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public abstract partial class CompoundButton : Button
{
    public CompoundButton(Context context)
        : base(context)
    {
    }

    public CompoundButton(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
