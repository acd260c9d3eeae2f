// Stand-in for Mono.Android (no Android workload here): Android.Views.GestureDetector.IOnGestureListener.
using Android.Runtime;

namespace Android.Views;

public partial class GestureDetector
{
    public interface IOnGestureListener : IJavaObject
    {
        bool OnDown(MotionEvent e);

        bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);

        void OnLongPress(MotionEvent e);

        bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

        void OnShowPress(MotionEvent e);

        bool OnSingleTapUp(MotionEvent e);
    }
}
