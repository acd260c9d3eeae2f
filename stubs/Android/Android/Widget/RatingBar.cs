// Stand-in for Mono.Android (no Android workload here): Android.Widget.RatingBar, a bar that keeps its rating and raises RatingBarChange when it changes.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class RatingBar : AbsSeekBar
{
    float _rating;

    public RatingBar(Context context)
        : base(context)
    {
    }

    public RatingBar(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

    /// <summary>Raises RatingBarChange when it changes, as Android tells its listener.</summary>
    public float Rating
    {
        get => _rating;
        set
        {
            if (value == _rating)
                return;
            _rating = value;
            RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false));
        }
    }
}
