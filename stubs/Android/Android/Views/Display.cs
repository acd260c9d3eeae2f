// Stand-in for Mono.Android (no Android workload here): Android.Views.Display.
using Android.Util;

namespace Android.Views;

public class Display : Java.Lang.Object
{
    /// <summary>No screen here: the metrics stay as they are.</summary>
    public void GetMetrics(DisplayMetrics outMetrics)
    {
    }
}
