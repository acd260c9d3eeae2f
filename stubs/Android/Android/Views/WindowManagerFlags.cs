// Stand-in for Mono.Android (no Android workload here): Android.Views.WindowManagerFlags.

namespace Android.Views;

[Flags]
public enum WindowManagerFlags
{
    KeepScreenOn = 128,
    Fullscreen = 1024,
    DrawsSystemBarBackgrounds = -2147483648,
}
