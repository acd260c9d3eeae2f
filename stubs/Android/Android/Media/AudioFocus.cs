// Stand-in for Mono.Android (no Android workload here): Android.Media.AudioFocus.
namespace Android.Media;

public enum AudioFocus
{
    LossTransientCanDuck = -3,
    LossTransient = -2,
    Loss = -1,
    None = 0,
    Gain = 1,
    GainTransient = 2,
    GainTransientMayDuck = 3,
}
