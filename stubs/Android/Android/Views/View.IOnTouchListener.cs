// Stand-in for Mono.Android (no Android workload here): Android.Views.View.IOnTouchListener.
using Android.Runtime;

namespace Android.Views;

public partial class View
{
    public interface IOnTouchListener : IJavaObject
    {
        bool OnTouch(View v, MotionEvent e);
    }
}
