// Stand-in for Mono.Android (no Android workload here): Android.Views.GestureDetector; no gestures are recognised here, touches pass through unhandled.
using Android.Content;

namespace Android.Views;

public partial class GestureDetector : Java.Lang.Object
{
    public GestureDetector(Context context, IOnGestureListener listener)
    {
    }

    public virtual bool OnTouchEvent(MotionEvent ev) => false;

    public void SetOnDoubleTapListener(IOnDoubleTapListener onDoubleTapListener)
    {
    }
}
