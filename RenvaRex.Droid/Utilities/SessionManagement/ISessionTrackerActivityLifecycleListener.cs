/*
 * Android activity lifecycle callbacks that also take an ISessionTracker through Initialize.
 */
using Android.App;
using Android.Runtime;
using RenvaRex.Core.Utilities.SessionManagement;

namespace RenvaRex.Droid.Utilities.SessionManagement
{
    public interface ISessionTrackerActivityLifecycleListener : Android.App.Application.IActivityLifecycleCallbacks
    {
        void Initialize(ISessionTracker sessionTracker);
    }
}
