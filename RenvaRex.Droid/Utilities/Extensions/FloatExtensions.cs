/*
 * Converts between pixels and scale-independent pixels using the display's scaled density.
 * Example: with a scaled density of 3, 48 pixels is 16 sp and 16 sp is 48 pixels.
 */
using Android.Content.Res;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class FloatExtensions
    {
        #region Public Static Methods

        public static float PixelsToSp(this float value, Resources resources)
        {
            float scaledDensity = resources.DisplayMetrics.ScaledDensity;
            return value / scaledDensity;
        }

        public static float SpToPixels(this float value, Resources resources)
        {
            float scaledDensity = resources.DisplayMetrics.ScaledDensity;
            return value * scaledDensity;
        }

        #endregion
    }
}
