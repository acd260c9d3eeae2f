// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.TranslateAnimation.

namespace Android.Views.Animations;

public class TranslateAnimation : Animation
{
    public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
    {
    }
}
