// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.Animation; nothing animates here, so a started animation jumps to its last frame.
namespace Android.Views.Animations;

public abstract class Animation : Java.Lang.Object
{
    public long Duration { get; set; }

    public bool FillAfter { get; set; }

    public IInterpolator Interpolator { get; set; }

    public virtual void Initialize(int width, int height, int parentWidth, int parentHeight)
    {
    }

    protected virtual void ApplyTransformation(float interpolatedTime, Transformation t)
    {
    }

    public virtual bool WillChangeBounds() => true;

    /// <summary>Runs the animation at once to its end on a view of that size.</summary>
    internal void RunToEnd(int width, int height, int parentWidth, int parentHeight)
    {
        Initialize(width, height, parentWidth, parentHeight);
        ApplyTransformation(1, new Transformation());
    }
}
