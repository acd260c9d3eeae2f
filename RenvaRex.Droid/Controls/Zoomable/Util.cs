/*
 * Stateless helpers shared by the zoom classes for validating the zoom configuration and reading
 * touch and image state.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public class Util
    {
        /// <summary>
        /// Requires strictly increasing levels, so equal values throw; the defaults 1, 1.75 and 3
        /// pass.
        /// </summary>
        public static void CheckZoomLevels(float minZoom, float midZoom,
                                                 float maxZoom)
        {
            if (minZoom >= midZoom)
            {
                throw new IllegalArgumentException("Minimum zoom has to be less than Medium zoom. Call setMinimumZoom() with a more appropriate value");
            }
            else if (midZoom >= maxZoom)
            {
                throw new IllegalArgumentException("Medium zoom has to be less than Maximum zoom. Call setMaximumZoom() with a more appropriate value");
            }
        }

        public static bool HasDrawable(ImageView imageView)
        {
            return imageView.Drawable != null;
        }

        /// <summary>
        /// Any non-null scale type is accepted.
        /// </summary>
        public static bool IsSupportedScaleType(ImageView.ScaleType scaleType)
        {
            if (scaleType == null)
            {
                return false;
            }
            return true;
        }

        public static int GetPointerIndex(MotionEventActions action)
        {
            // Masking with PointerIndexMask and shifting by PointerIndexShift (8) extracts the
            // pointer index, so a pointer-up action of 0x0106 gives index 1.
            return (int)(action & MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;
        }

    }
}
