// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.VectorDrawable.Graphics.Drawable.VectorDrawableCompat (draws nothing).
using Android.Content.Res;

namespace AndroidX.VectorDrawable.Graphics.Drawable;

public class VectorDrawableCompat : global::Android.Graphics.Drawables.Drawable
{
    public static VectorDrawableCompat Create(Resources res, int resId, Resources.Theme theme) => new VectorDrawableCompat();
}
