// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.View.ViewCompat; no transition names are set here and nested scrolling changes nothing.
namespace AndroidX.Core.View;

public class ViewCompat : Java.Lang.Object
{
    public const int ScrollAxisNone = 0;
    public const int ScrollAxisHorizontal = 1;
    public const int ScrollAxisVertical = 2;

    public static string GetTransitionName(global::Android.Views.View view) => null;

    public static void SetNestedScrollingEnabled(global::Android.Views.View view, bool enabled)
    {
    }
}
