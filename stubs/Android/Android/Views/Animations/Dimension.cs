// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.Dimension.

namespace Android.Views.Animations;

public enum Dimension
{
    RelativeToSelf = 1,
}
