/*
 * Converts integer sizes between dp and pixels, using either the application context's resources
 * or a Resources instance passed in.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Util;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class IntDroidExtensions
    {
        #region Public Static Methods

        public static int Dp2Pixel(this int value)
        {
            Resources resources = Application.Context.Resources;
            // ApplyDimension returns a float, and Convert.ToInt32 rounds it. Example: 10 dp at
            // density 2.625 is 26.25, which becomes 26.
            return Convert.ToInt32(TypedValue.ApplyDimension(ComplexUnitType.Dip, value,
                 resources.DisplayMetrics));
        }

        public static int Pixel2Dp(this int value)
        {
            DisplayMetrics displayMetrics = Application.Context.Resources.DisplayMetrics;
            // Integer arithmetic truncates: 100 pixels at 420 dpi is 16000 / 420, which gives 38
            // dp.
            return value * 160 / (int)displayMetrics.DensityDpi;
        }

        public static int ToDIP(this int value, Resources resource)
        {
            return Convert.ToInt32(TypedValue.ApplyDimension(ComplexUnitType.Dip, value,
                resource.DisplayMetrics));
        }

        public static int Pixel2Dp(this int value, Resources resources)
        {
            DisplayMetrics displayMetrics = resources.DisplayMetrics;
            return value * 160 / (int)displayMetrics.DensityDpi;
        }

        #endregion
    }
}
