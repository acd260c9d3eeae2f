// Stand-in for Mono.Android (no Android workload here): Android.Views.ScaleGestureDetector; no pinch is ever in progress here.
using Android.Content;

namespace Android.Views;

public partial class ScaleGestureDetector : Java.Lang.Object
{
    public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
    {
    }

    public float FocusX => 0;

    public float FocusY => 0;

    public float ScaleFactor => 1;

    public bool IsInProgress => false;

    public virtual bool OnTouchEvent(MotionEvent e) => false;
}
