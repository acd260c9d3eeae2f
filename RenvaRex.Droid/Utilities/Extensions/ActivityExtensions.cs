/*
 * Returns the activity window's size in pixels as a (width, height) tuple. It reads window metrics
 * on API 30 and above, and the default display's metrics on older versions.
 */
using System;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Views;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class ActivityExtensions
    {
        #region Public Static Methods

        public static (int width, int height) GetScreenSize(this Activity activity)
        {
            int height;
            int width;
            // From API 30 the window bounds include the system bars, so their insets are
            // subtracted. Example: a bounds height of 2400 with a top inset of 80 and a bottom
            // inset of 120 gives 2200.
            if ((int)Build.VERSION.SdkInt >= 30)
            {
                WindowMetrics currentWindowMetrics = activity.WindowManager.CurrentWindowMetrics;
                var insets = currentWindowMetrics.WindowInsets.GetInsetsIgnoringVisibility(WindowInsets.Type.SystemBars());
                height = currentWindowMetrics.Bounds.Height() - insets.Top - insets.Bottom;
                width = currentWindowMetrics.Bounds.Width() - insets.Left - insets.Right;
            }
            else
            {
                // Older versions take the display metrics as they are, with no inset subtraction.
                DisplayMetrics displayMetrics = new DisplayMetrics(); 
                activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                height = displayMetrics.HeightPixels;
                width = displayMetrics.WidthPixels;
            }

            return (width, height);
        }
        
        #endregion
    }
}
