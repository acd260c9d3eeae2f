// Stand-in for Mono.Android (no Android workload here): Android.Views.View.IOnLayoutChangeListener.
using Android.Runtime;

namespace Android.Views;

public partial class View
{
    public interface IOnLayoutChangeListener : IJavaObject
    {
        void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
    }
}
