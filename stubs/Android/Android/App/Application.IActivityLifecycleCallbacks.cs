// Stand-in for Mono.Android (no Android workload here): Android.App.Application.IActivityLifecycleCallbacks.
using Android.OS;
using Android.Runtime;

namespace Android.App;

public partial class Application
{
    public interface IActivityLifecycleCallbacks : IJavaObject
    {
        void OnActivityCreated(Activity activity, Bundle savedInstanceState);

        void OnActivityStarted(Activity activity);

        void OnActivityResumed(Activity activity);

        void OnActivityPaused(Activity activity);

        void OnActivityStopped(Activity activity);

        void OnActivitySaveInstanceState(Activity activity, Bundle outState);

        void OnActivityDestroyed(Activity activity);
    }
}
