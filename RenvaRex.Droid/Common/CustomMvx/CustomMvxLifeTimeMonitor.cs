/*
 * MvvmCross Android lifetime monitor whose start and resume overrides only forward each activity
 * to the base monitor.
 */
using Android.App;
using MvvmCross.Platforms.Android.Views;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class CustomMvxLifetimeMonitor : MvxAndroidLifetimeMonitor
    {
        public override void OnStart(Activity activity)
        {

            base.OnStart(activity);
        }

        public override void OnResume(Activity activity)
        {
            base.OnResume(activity);
        }
    }


}
