// Stand-in for Mono.Android (no Android workload here): Android.Views.StatusBarVisibility.

namespace Android.Views;

[Flags]
public enum StatusBarVisibility
{
    Visible = 0,
}
