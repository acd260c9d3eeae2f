// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Graphics.Drawable.DrawerArrowDrawable (draws nothing).
using Android.Content;

namespace AndroidX.AppCompat.Graphics.Drawable;

public class DrawerArrowDrawable : global::Android.Graphics.Drawables.Drawable
{
    public DrawerArrowDrawable(Context context)
    {
    }

    public float Progress { get; set; }
}
