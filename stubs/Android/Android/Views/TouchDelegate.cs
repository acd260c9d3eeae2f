// Stand-in for Mono.Android (no Android workload here): Android.Views.TouchDelegate, a wider touch area for a view.
using Android.Graphics;

namespace Android.Views;

public class TouchDelegate : Java.Lang.Object
{
    public TouchDelegate(Rect bounds, View delegateView)
    {
    }
}
