// Stand-in for Mono.Android (no Android workload here): Android.Views.VelocityTracker; no movement is tracked, so the velocity is 0.

namespace Android.Views;

public sealed class VelocityTracker : Java.Lang.Object
{
    VelocityTracker()
    {
    }

    public float XVelocity => 0;

    public float YVelocity => 0;

    public static VelocityTracker Obtain() => new();

    public void AddMovement(MotionEvent e)
    {
    }

    public void ComputeCurrentVelocity(int units)
    {
    }

    public void Recycle()
    {
    }
}
