// Stand-in for Mono.Android (no Android workload here): Android.Views.GestureDetector.IOnDoubleTapListener.
using Android.Runtime;

namespace Android.Views;

public partial class GestureDetector
{
    public interface IOnDoubleTapListener : IJavaObject
    {
        bool OnDoubleTap(MotionEvent e);

        bool OnDoubleTapEvent(MotionEvent e);

        bool OnSingleTapConfirmed(MotionEvent e);
    }
}
