/*
 * Android session tracker that feeds app activity lifecycle events into the shared session logic.
 * Initialize links the listener to this tracker and registers it with the application. Dispose
 * unregisters it, so the two calls are made as a pair.
 */
using Android.App;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.SessionManagement;
using MvvmCross.Platforms.Android.Views;

namespace RenvaRex.Droid.Utilities.SessionManagement;

public class SessionTracker : SessionTrackerCore
{
    private ISessionTrackerActivityLifecycleListener _sessionTrackerActivityLifecycleListener;

    public SessionTracker(ISessionTrackerActivityLifecycleListener sessionTrackerActivityLifecycleListener,
        IPreferences preferences, IStorage storage, ITDateTime tDateTime, IJsonService jsonService, ILog log) : base(
        preferences, storage, tDateTime, jsonService, log)
    {
        _sessionTrackerActivityLifecycleListener = sessionTrackerActivityLifecycleListener;
    }


    /// <summary>
    /// Only unregisters the lifecycle listener. The base Dispose is not called here.
    /// </summary>
    public override void Dispose()
    {
        MvxAndroidApplication.Instance.UnregisterActivityLifecycleCallbacks(_sessionTrackerActivityLifecycleListener);
    }

    public override void Initialize()
    {
        // Links the listener first, because a callback arriving before the link would throw
        // InvalidOperationException.
        _sessionTrackerActivityLifecycleListener.Initialize(this);
        MvxAndroidApplication.Instance.RegisterActivityLifecycleCallbacks(_sessionTrackerActivityLifecycleListener);
    }
}
