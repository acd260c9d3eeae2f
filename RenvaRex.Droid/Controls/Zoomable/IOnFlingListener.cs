/*
 * A fling callback that receives both motion events and the x and y velocities, and returns a
 * bool.
 */
using Android.Views;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnFlingListener
    {
        bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX,
            float velocityY);
    }
}
