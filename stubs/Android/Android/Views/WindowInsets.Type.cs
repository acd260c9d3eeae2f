// Stand-in for Mono.Android (no Android workload here): Android.Views.WindowInsets.Type, the kinds of insets.

namespace Android.Views;

public sealed partial class WindowInsets
{
    public static class Type
    {
        public static int SystemBars() => 519;
    }
}
