// Stand-in for Mono.Android (no Android workload here): Android.Views.MetaKeyStates, the modifier keys held with a key or touch.

namespace Android.Views;

[Flags]
public enum MetaKeyStates
{
    None = 0,
}
