// Stand-in for Mono.Android (no Android workload here): Android.Text.Method.IMovementMethod, how a TextView handles cursor moves and taps.
using Android.Runtime;

namespace Android.Text.Method;

public interface IMovementMethod : IJavaObject
{
}
