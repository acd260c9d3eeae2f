// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.AccelerateDecelerateInterpolator, slow at both ends.

namespace Android.Views.Animations;

public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
{
    public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2 + 0.5);
}
