// Stand-in for Mono.Android (no Android workload here): Android.Views.DescendantFocusability.

namespace Android.Views;

public enum DescendantFocusability
{
    BlockDescendants = 393216,
}
