// Stand-in for MvvmCross's Android platform (no Android workload here): the default IMvxAndroidCurrentTopActivity, kept by the application's activity lifecycle callbacks.
using Android.App;
using Android.OS;

namespace MvvmCross.Platforms.Android.Views;

/// <summary>
/// The last activity created, started or resumed; cleared when that activity is destroyed.
/// </summary>
public class MvxApplicationCallbacksCurrentTopActivity : Java.Lang.Object, Application.IActivityLifecycleCallbacks, IMvxAndroidCurrentTopActivity
{
    public Activity Activity { get; private set; }

    public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => Activity = activity;

    public void OnActivityStarted(Activity activity) => Activity = activity;

    public void OnActivityResumed(Activity activity) => Activity = activity;

    public void OnActivityPaused(Activity activity)
    {
    }

    public void OnActivityStopped(Activity activity)
    {
    }

    public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
    {
    }

    public void OnActivityDestroyed(Activity activity)
    {
        if (Activity == activity)
        {
            Activity = null;
        }
    }
}
