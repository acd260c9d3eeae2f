// Stand-in for Mono.Android (no Android workload here): Android.Animation.ITypeEvaluator.
using Android.Runtime;

namespace Android.Animation;

public interface ITypeEvaluator : IJavaObject
{
    Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue);
}
