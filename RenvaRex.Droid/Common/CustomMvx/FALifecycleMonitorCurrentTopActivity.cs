using Android.App;
using Android.Runtime;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using RenvaRex.Droid.Utilities.Helpers;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class FALifecycleMonitorCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        /// <summary>
        /// Null before any event. A Created or Paused event sets it to true, letting the next
        /// qualifying event claim the top slot once.
        /// </summary>
        private bool? _canChangeActivity;

        public FALifecycleMonitorCurrentTopActivity(IMvxAndroidActivityLifetimeListener listener)
        {
            listener.ActivityChanged += Listener_ActivityChanged;
        }

        public Activity Activity { get; private set; }

        void Listener_ActivityChanged(object sender, MvxActivityEventArgs e)
        {
            switch (e.ActivityState)
            {
                case MvxActivityState.Created:
                    _canChangeActivity = true;
                    break;
                case MvxActivityState.Started:
                case MvxActivityState.Resumed:
                case MvxActivityState.SaveInstanceState:
                case MvxActivityState.ConfigurationChanged:
                    // Only the first event, or the first after a Created or Paused, sets Activity:
                    // the activity that comes up next (a new one, or the one below when the top
                    // one closes) is the top, and later events of an older activity leave it.
                    if (_canChangeActivity == null ||
                        _canChangeActivity == true)
                    {
                        Activity = AppServices.TopLevelActivity = e.Activity;
                        _canChangeActivity = false;
                    }
                    break;
                case MvxActivityState.Paused:
                    _canChangeActivity = true;
                    break;
                case MvxActivityState.Stopped:
                    break;
                case MvxActivityState.Destroyed:
                    // Cleared only when the current activity is destroyed, so destroying a
                    // background activity keeps the top.
                    if (e.Activity == Activity)
                    {
                        Activity = AppServices.TopLevelActivity = null;
                    }
                    break;
            }
        }
    }
}
