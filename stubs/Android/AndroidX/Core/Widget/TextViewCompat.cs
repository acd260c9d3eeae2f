// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.Widget.TextViewCompat.
using Android.Widget;

namespace AndroidX.Core.Widget;

public sealed class TextViewCompat : Java.Lang.Object
{
    public static void SetTextAppearance(TextView textView, int resId)
    {
    }
}
