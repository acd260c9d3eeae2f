// Stand-in for Mono.Android (no Android workload here): Android.Text.Method.LinkMovementMethod, the movement that lets links in a TextView be tapped.

namespace Android.Text.Method;

public class LinkMovementMethod : ScrollingMovementMethod
{
    public static IMovementMethod Instance { get; } = new LinkMovementMethod();
}
