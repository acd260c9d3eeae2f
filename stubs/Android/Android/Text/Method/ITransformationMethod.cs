// Stand-in for Mono.Android (no Android workload here): Android.Text.Method.ITransformationMethod, what a TextView shows for its text (e.g. dots for a password).
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Android.Text.Method;

public interface ITransformationMethod : IJavaObject
{
    ICharSequence GetTransformationFormatted(ICharSequence source, View view);
}
