// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidActivityLifetimeListener, which MvvmCross activities tell about their lifecycle.
using Android.App;
using Android.OS;

namespace MvvmCross.Platforms.Android.Views;

public interface IMvxAndroidActivityLifetimeListener
{
    event EventHandler<MvxActivityEventArgs> ActivityChanged;

    void OnCreate(Activity activity, Bundle eventArgs);

    void OnStart(Activity activity);

    void OnRestart(Activity activity);

    void OnResume(Activity activity);

    void OnPause(Activity activity);

    void OnStop(Activity activity);

    void OnDestroy(Activity activity);

    void OnViewNewIntent(Activity activity);

    void OnSaveInstanceState(Activity activity, Bundle eventArgs);
}
