// Stand-in for Mono.Android (no Android workload here): Android.Views.GestureDetector.SimpleOnGestureListener, a listener that handles nothing unless overridden.

namespace Android.Views;

public partial class GestureDetector
{
    public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
    {
        public virtual bool OnDown(MotionEvent e) => false;

        public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;

        public virtual void OnLongPress(MotionEvent e)
        {
        }

        public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;

        public virtual void OnShowPress(MotionEvent e)
        {
        }

        public virtual bool OnSingleTapUp(MotionEvent e) => false;

        public virtual bool OnDoubleTap(MotionEvent e) => false;

        public virtual bool OnDoubleTapEvent(MotionEvent e) => false;

        public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
    }
}
