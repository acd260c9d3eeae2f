// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidLifetimeMonitor, which raises ActivityChanged for each lifecycle step an MvvmCross activity reports.
using Android.App;
using Android.OS;

namespace MvvmCross.Platforms.Android.Views;

/// <summary>
/// Turns each lifecycle call an activity reports into one ActivityChanged event carrying that
/// activity and the matching state, plus the bundle for create and save-state.
/// </summary>
public class MvxAndroidLifetimeMonitor : IMvxAndroidActivityLifetimeListener
{
    public event EventHandler<MvxActivityEventArgs> ActivityChanged;

    public virtual void OnCreate(Activity activity, Bundle eventArgs) => Raise(activity, MvxActivityState.Created, eventArgs);

    public virtual void OnStart(Activity activity) => Raise(activity, MvxActivityState.Started);

    public virtual void OnRestart(Activity activity) => Raise(activity, MvxActivityState.Restarted);

    public virtual void OnResume(Activity activity) => Raise(activity, MvxActivityState.Resumed);

    public virtual void OnPause(Activity activity) => Raise(activity, MvxActivityState.Paused);

    public virtual void OnStop(Activity activity) => Raise(activity, MvxActivityState.Stopped);

    public virtual void OnDestroy(Activity activity) => Raise(activity, MvxActivityState.Destroyed);

    public virtual void OnViewNewIntent(Activity activity) => Raise(activity, MvxActivityState.NewIntent);

    public virtual void OnSaveInstanceState(Activity activity, Bundle eventArgs) => Raise(activity, MvxActivityState.SaveInstanceState, eventArgs);

    private void Raise(Activity activity, MvxActivityState state, Bundle extras = null)
    {
        ActivityChanged?.Invoke(this, new MvxActivityEventArgs(activity, state, extras));
    }
}
