// Stand-in for Mono.Android (no Android workload here): Android.Views.Animations.Transformation.

namespace Android.Views.Animations;

public class Transformation : Java.Lang.Object
{
}
