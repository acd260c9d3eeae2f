// Stand-in for Mono.Android (no Android workload here): Android.Views.SystemUiFlags.

namespace Android.Views;

[Flags]
public enum SystemUiFlags
{
    Visible = 0,
    LowProfile = 1,
    LayoutStable = 256,
    LayoutFullscreen = 1024,
}
