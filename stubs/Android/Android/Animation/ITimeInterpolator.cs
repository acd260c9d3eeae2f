// Stand-in for Mono.Android (no Android workload here): Android.Animation.ITimeInterpolator, the curve of an animation.
using Android.Runtime;

namespace Android.Animation;

public interface ITimeInterpolator : IJavaObject
{
    float GetInterpolation(float input);
}
