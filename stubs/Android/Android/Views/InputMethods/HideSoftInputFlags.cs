// Stand-in for Mono.Android (no Android workload here): Android.Views.InputMethods.HideSoftInputFlags.

namespace Android.Views.InputMethods;

[Flags]
public enum HideSoftInputFlags
{
    None = 0,
}
