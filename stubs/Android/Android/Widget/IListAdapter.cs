// Stand-in for Mono.Android (no Android workload here): Android.Widget.IListAdapter.
using Android.Runtime;

namespace Android.Widget;

public interface IListAdapter : IJavaObject
{
}
