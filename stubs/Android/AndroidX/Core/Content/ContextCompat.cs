// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Content.ContextCompat; there is no art or colour table here, so drawables are null and colours transparent.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content;

public class ContextCompat : Java.Lang.Object
{
    public static int GetColor(Context context, int id) => 0;

    public static ColorStateList GetColorStateList(Context context, int id) => ColorStateList.ValueOf(global::Android.Graphics.Color.Transparent);

    public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

    public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
}
