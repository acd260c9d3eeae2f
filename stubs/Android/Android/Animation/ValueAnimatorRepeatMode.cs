// Stand-in for Mono.Android (no Android workload here): Android.Animation.ValueAnimatorRepeatMode.

namespace Android.Animation;

public enum ValueAnimatorRepeatMode
{
    Restart = 1,
}
