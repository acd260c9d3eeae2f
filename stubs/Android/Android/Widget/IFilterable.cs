// Stand-in for Mono.Android (no Android workload here): Android.Widget.IFilterable.
using Android.Runtime;

namespace Android.Widget;

public interface IFilterable : IJavaObject
{
}
