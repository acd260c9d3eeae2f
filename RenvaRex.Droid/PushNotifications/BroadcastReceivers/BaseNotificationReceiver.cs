/*
 * Gets the push notification manager from the MvvmCross container, initializing the framework
 * setup on demand first so that a receiver can resolve it even when no app screen has started.
 */
using System;
using Android.App;
using Android.Content;
using RenvaRex.Core.PushNotifications;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;

namespace RenvaRex.Droid.PushNotifications.BroadcastReceivers
{
    public abstract class BaseNotificationReceiver : BroadcastReceiver
    {
        protected IPushNotificationManager CloudMessagingServerListener
        {
            get
            {
                try
                {
                    MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application.Context).EnsureInitialized();
                    return Mvx.IoCProvider.Resolve<IPushNotificationManager>();
                }
                catch (Exception)
                {
                    // Any failure during setup or resolution yields null, so callers must handle a
                    // missing manager.
                    return null;
                }
            }
        }
    }
}
