// Stand-in for MvvmCross's Android platform (no Android workload here): MvxActivityEventArgs, an activity and the lifecycle step it reported.
using Android.App;
using Android.OS;

namespace MvvmCross.Platforms.Android.Views;

public class MvxActivityEventArgs : EventArgs
{
    public MvxActivityEventArgs(Activity activity, MvxActivityState activityState, Bundle extras = null)
    {
        Activity = activity;
        ActivityState = activityState;
        Extras = extras;
    }

    public Activity Activity { get; }

    public MvxActivityState ActivityState { get; }

    public Bundle Extras { get; }
}
