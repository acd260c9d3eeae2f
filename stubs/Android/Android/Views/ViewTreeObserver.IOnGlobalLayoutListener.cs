// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewTreeObserver.IOnGlobalLayoutListener.
using Android.Runtime;

namespace Android.Views;

public sealed partial class ViewTreeObserver
{
    public interface IOnGlobalLayoutListener : IJavaObject
    {
        void OnGlobalLayout();
    }
}
