// Stand-in for Mono.Android (no Android workload here): Android.Text.Method.BaseMovementMethod.

namespace Android.Text.Method;

public class BaseMovementMethod : Java.Lang.Object, IMovementMethod
{
}
