// Stand-in for Mono.Android (no Android workload here): Android.Widget.NumberPicker, a wheel that keeps its range and value.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class NumberPicker : LinearLayout
{
    int _value;

    public NumberPicker(Context context)
        : base(context)
    {
    }

    public NumberPicker(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public NumberPicker(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public NumberPicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected NumberPicker(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public int MinValue { get; set; }

    public int MaxValue { get; set; }

    /// <summary>Setting it in code does not tell the listener, as on Android.</summary>
    public int Value
    {
        get => _value;
        set => _value = Math.Clamp(value, MinValue, Math.Max(MinValue, MaxValue));
    }

    public void SetFormatter(IFormatter formatter)
    {
    }

    public void SetOnValueChangedListener(IOnValueChangeListener onValueChangedListener)
    {
    }
}
