/*
 * Receives drag deltas, a fling's start point and velocities, and a scale factor with its focus
 * point.
 */
namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnGestureListener
    {
        void OnDrag(float dx, float dy);

        void OnFling(float startX, float startY, float velocityX,
            float velocityY);

        void OnScale(float scaleFactor, float focusX, float focusY);
    }
}
