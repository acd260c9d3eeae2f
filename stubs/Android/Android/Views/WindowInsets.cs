// Stand-in for Mono.Android (no Android workload here): Android.Views.WindowInsets, insets of nothing.
using Android.Graphics;

namespace Android.Views;

public sealed partial class WindowInsets : Java.Lang.Object
{
    public DisplayCutout DisplayCutout => null;

    public Insets GetInsetsIgnoringVisibility(int typeMask) => Insets.None;
}
