/*
 * Handles taps on notification actions by turning the intent extras into a string map. When the
 * push notification manager can be resolved, it receives that map through OnMessageOpened along
 * with a callback that cancels the notification. Otherwise the notification is cancelled straight
 * away. Subclasses can override how parameters are gathered and how dismissal works.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using AndroidX.Core.App;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.Utilities.DeepLinking;
using Xamarin.Essentials;

namespace RenvaRex.Droid.PushNotifications.BroadcastReceivers
{

    [BroadcastReceiver(Enabled = true)]
    public class ActionNotificationReceiver : BaseNotificationReceiver
    {
        protected virtual Dictionary<string, string> GetParameters(Intent receiveIntent)
        {
            var bundle = receiveIntent?.Extras;
            // Each extra value is converted with ToString. The result is null when the intent or
            // its extras are missing.
            return bundle?.KeySet().ToDictionary(key => key, key => bundle.Get(key).ToString());
        }

        public override void OnReceive(Context context, Intent receiveIntent)
        {
            // A missing id reads as 0, which Dismiss then ignores.
            var notificationId = receiveIntent?.Extras?.GetInt("notificationId", 0) ?? 0;

            var listener = CloudMessagingServerListener;
            if (listener != null)
            {
                // Cancelling is passed as a callback, so when the notification goes away depends
                // on the manager calling it.
                listener.OnMessageOpened(GetParameters(receiveIntent), () => Dismiss(notificationId),
                    InitialScreen.Notification);
                return;
            }

            Dismiss(notificationId);
        }

        protected virtual void Dismiss(int notificationId)
        {
            // Ids of 0 or below are treated as absent.
            if (notificationId > 0)
            {
                NotificationManager.FromContext(Android.App.Application.Context)?.Cancel(notificationId);
            }
        }
    }
}
