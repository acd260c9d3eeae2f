// Stand-in for Mono.Android (no Android workload here): Android.Views.IViewParent.
using Android.Runtime;

namespace Android.Views;

public interface IViewParent : IJavaObject
{
    IViewParent Parent { get; }

    void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
}
