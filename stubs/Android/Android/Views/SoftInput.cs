// Stand-in for Mono.Android (no Android workload here): Android.Views.SoftInput.

namespace Android.Views;

[Flags]
public enum SoftInput
{
    StateAlwaysVisible = 5,
    AdjustResize = 16,
    AdjustPan = 32,
}
