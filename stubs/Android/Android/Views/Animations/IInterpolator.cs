// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.IInterpolator.
using Android.Animation;

namespace Android.Views.Animations;

public interface IInterpolator : ITimeInterpolator
{
}
