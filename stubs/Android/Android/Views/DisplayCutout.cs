// Stand-in for Mono.Android (no Android workload here): Android.Views.DisplayCutout, a notch of the screen.

namespace Android.Views;

public sealed class DisplayCutout : Java.Lang.Object
{
    public int SafeInsetTop => 0;
}
