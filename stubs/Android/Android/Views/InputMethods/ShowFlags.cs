// Stand-in for Mono.Android (no Android workload here): Android.Views.InputMethods.ShowFlags.

namespace Android.Views.InputMethods;

[Flags]
public enum ShowFlags
{
    Implicit = 1,
    Forced = 2,
}
