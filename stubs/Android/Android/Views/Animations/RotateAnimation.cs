// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.RotateAnimation.

namespace Android.Views.Animations;

public class RotateAnimation : Animation
{
    public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
    {
    }
}
