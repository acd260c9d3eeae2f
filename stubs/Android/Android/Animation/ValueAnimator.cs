// Stand-in for Mono.Android (no Android workload here): Android.Animation.ValueAnimator; there are no animation frames here, so Update is never raised by itself.

namespace Android.Animation;

public partial class ValueAnimator : Animator
{
    public const int Infinite = -1;

    readonly float[] _values;

    ValueAnimator(float[] values)
    {
        _values = values;
    }

    public int RepeatCount { get; set; }

    public ValueAnimatorRepeatMode RepeatMode { get; set; }

    public long Duration { get; private set; }

    /// <summary>The first value until a frame comes, which never happens here.</summary>
    public Java.Lang.Object AnimatedValue => _values.Length > 0 ? _values[0] : null;

    public event EventHandler<AnimatorUpdateEventArgs> Update;

    public static ValueAnimator OfFloat(params float[] values) => new(values);

    public ValueAnimator SetDuration(long duration)
    {
        Duration = duration;
        return this;
    }
}
