// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Graphics.Drawable.DrawableCompat; nothing is drawn, so tints are not kept.
namespace AndroidX.Core.Graphics.Drawable;

public class DrawableCompat : Java.Lang.Object
{
    public static void SetTint(global::Android.Graphics.Drawables.Drawable drawable, int tint)
    {
    }

    public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable) => drawable;
}
