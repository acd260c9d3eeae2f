// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Content.Resources.ResourcesCompat; there are no font files here, so a font is a plain typeface.
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.Content.Resources;

public sealed class ResourcesCompat : Java.Lang.Object
{
    public static Typeface GetFont(Context context, int id) => new Typeface();
}
