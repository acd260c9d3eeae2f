/*
 * Handles replies typed inline on a notification. It merges RemoteInput results into the extras
 * map and keeps the "userText" value. On Android 10 and later it then replaces the notification
 * with a "Reply Sent" one showing that text and cancels it three seconds later. On older versions,
 * or if that step fails, it cancels immediately.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using RenvaRex.Core.PushNotifications;

namespace RenvaRex.Droid.PushNotifications.BroadcastReceivers
{
    [BroadcastReceiver(Enabled = true)]
    public class TextActionNotificationReceiver : ActionNotificationReceiver
    {
        /// <summary>
        /// This is only set when GetParameters runs. On the no-listener path of OnReceive it stays
        /// null, so the confirmation would show no text.
        /// </summary>
        private string _text;
        protected override Dictionary<string, string> GetParameters(Intent receiveIntent)
        {
            var result = base.GetParameters(receiveIntent);
            var remoteInput = RemoteInput.GetResultsFromIntent(receiveIntent);
            var keys = remoteInput?.KeySet() ?? new List<string>();
            foreach (var key in keys)
            {
                // Remote input keys must not repeat an intent extra key, since Add rejects
                // duplicates.
                result.Add(key, remoteInput.Get(key).ToString());
            }

            result.TryGetValue("userText", out _text);

            return result;
        }

        protected override void Dismiss(int notificationId)
        {
            try
            {
                if (notificationId > 0 && Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                {
                    PlatformPushNotifications.ShowNotification(notificationId, "Reply Sent", _text , null, null, null);
                    // The cancel is posted to the main looper after a 3000 ms delay, so the
                    // confirmation stays visible meanwhile.
                    new Handler(Looper.MainLooper).PostDelayed(() =>
                    {
                        base.Dismiss(notificationId);
                    }, 3000);
                    return;
                }
            }
            catch (Exception)
            {
            }

            // This is reached on older versions, for ids of 0 or below, and when showing the
            // confirmation throws.
            base.Dismiss(notificationId);
        }
    }
}
