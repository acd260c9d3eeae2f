// Stand-in for Mono.Android (no Android workload here): Android.Views.GravityFlags.

namespace Android.Views;

[Flags]
public enum GravityFlags
{
    CenterHorizontal = 1,
    Center = 17,
    CenterVertical = 16,
    Top = 48,
    Start = 8388611,
}
