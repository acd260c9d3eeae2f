// Stand-in for Mono.Android (no Android workload here): Android.Text.Method.ScrollingMovementMethod.

namespace Android.Text.Method;

public class ScrollingMovementMethod : BaseMovementMethod
{
}
