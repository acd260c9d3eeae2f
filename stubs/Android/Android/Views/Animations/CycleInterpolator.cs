// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.CycleInterpolator, a sine wave repeated a number of cycles.

namespace Android.Views.Animations;

public class CycleInterpolator : Java.Lang.Object, IInterpolator
{
    readonly float _cycles;

    public CycleInterpolator(float cycles)
    {
        _cycles = cycles;
    }

    public float GetInterpolation(float input) => (float)Math.Sin(2 * _cycles * Math.PI * input);
}
