// Stand-in for Mono.Android (no Android workload here): Android.Widget.SeekBar, a bar that raises ProgressChanged when its progress changes.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class SeekBar : AbsSeekBar
{
    public SeekBar(Context context)
        : base(context)
    {
    }

    public SeekBar(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

    /// <summary>
    /// This and StopTrackingTouch are never raised here, since there is no touch input; Android
    /// raises them when the user starts and stops dragging the thumb.
    /// </summary>
    public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

    public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

    private protected override void OnProgressChanged(int progress)
    {
        ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, false));
    }
}
