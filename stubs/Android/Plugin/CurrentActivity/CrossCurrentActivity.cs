// Stand-in for the CurrentActivity plugin (not served for net10.0 here): Plugin.CurrentActivity.CrossCurrentActivity; the activity is whatever the host last set.
using Android.App;

namespace Plugin.CurrentActivity;

public static class CrossCurrentActivity
{
    public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

    sealed class CurrentActivityImplementation : ICurrentActivity
    {
        public Activity Activity { get; set; }
    }
}
