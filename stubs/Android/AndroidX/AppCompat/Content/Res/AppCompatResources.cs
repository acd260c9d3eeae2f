// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.AppCompat.Content.Res.AppCompatResources, which answers as ContextCompat does.
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace AndroidX.AppCompat.Content.Res;

public sealed class AppCompatResources : Java.Lang.Object
{
    public static Drawable GetDrawable(Context context, int resId) => AndroidX.Core.Content.ContextCompat.GetDrawable(context, resId);

    public static ColorStateList GetColorStateList(Context context, int resId) => AndroidX.Core.Content.ContextCompat.GetColorStateList(context, resId);
}
