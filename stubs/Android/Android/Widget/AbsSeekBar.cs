// Stand-in for Mono.Android (no Android workload here): Android.Widget.AbsSeekBar.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public abstract partial class AbsSeekBar : ProgressBar
{
    public AbsSeekBar(Context context)
        : base(context)
    {
    }

    public AbsSeekBar(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AbsSeekBar(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public AbsSeekBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }
}
