// Stand-in for Mono.Android (no Android workload here): Android.Views.IMenuItemOnMenuItemClickListener.
using Android.Runtime;

namespace Android.Views;

public interface IMenuItemOnMenuItemClickListener : IJavaObject
{
    bool OnMenuItemClick(IMenuItem item);
}
