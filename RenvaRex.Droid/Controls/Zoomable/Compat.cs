/*
 * Posts a runnable for a view's next animation frame when the SDK level is 16 or higher. Otherwise
 * it posts the runnable after a fixed 16 ms delay, roughly one frame at sixty frames per second.
 */
using Android.OS;
using Android.Views;
using Java.Lang;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public class Compat
    {

        private const int SIXTY_FPS_INTERVAL = 16;

        public static void PostOnAnimation(View view, IRunnable runnable)
        {
            if ((int)Build.VERSION.SdkInt >= SIXTY_FPS_INTERVAL)
            {
                PostOnAnimationJellyBean(view, runnable);
            }
            else
            {
                view.PostDelayed(runnable, SIXTY_FPS_INTERVAL);
            }
        }

        static void PostOnAnimationJellyBean(View view, IRunnable runnable)
        {
            view.PostOnAnimation(runnable);
        }
    }

}
