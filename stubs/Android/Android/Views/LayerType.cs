// Stand-in for Mono.Android (no Android workload here): Android.Views.LayerType.

namespace Android.Views;

public enum LayerType
{
    None = 0,
    Hardware = 2,
}
