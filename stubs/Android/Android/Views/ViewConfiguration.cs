// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewConfiguration, Android's default touch distances at density 1.
using Android.Content;

namespace Android.Views;

public class ViewConfiguration : Java.Lang.Object
{
    ViewConfiguration()
    {
    }

    public int ScaledTouchSlop => 8;

    public int ScaledMinimumFlingVelocity => 50;

    public static ViewConfiguration Get(Context context) => new();
}
