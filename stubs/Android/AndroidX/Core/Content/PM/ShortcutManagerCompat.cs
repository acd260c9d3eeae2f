// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Content.PM.ShortcutManagerCompat; there is no launcher here to pin shortcuts to.
using Android.Content;

namespace AndroidX.Core.Content.PM;

public class ShortcutManagerCompat : Java.Lang.Object
{
    public static bool IsRequestPinShortcutSupported(Context context) => false;
}
