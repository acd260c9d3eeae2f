// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.LinearInterpolator.

namespace Android.Views.Animations;

public class LinearInterpolator : Java.Lang.Object, IInterpolator
{
    public float GetInterpolation(float input) => input;
}
