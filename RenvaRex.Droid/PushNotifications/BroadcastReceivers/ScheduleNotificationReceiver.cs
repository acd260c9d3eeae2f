/*
 * Shows locally scheduled notifications when their broadcast fires. It reads the id, title, body,
 * image path and a JSON map of extras from the intent, then builds a data map that always holds a
 * "local" entry. It reports that map to the push manager and displays the notification. When the
 * image file exists, both steps run in the continuation after the bitmap loads, so OnReceive
 * returns before the notification appears.
 */
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Droid.Services.MediaUploader.Helpers;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace RenvaRex.Droid.PushNotifications.BroadcastReceivers
{
    [BroadcastReceiver(Enabled = true)]
    public class ScheduleNotificationReceiver : BaseNotificationReceiver
    {
        /// <summary>
        /// Whoever builds the intent must store its values under these extra keys.
        /// </summary>
        public const string NotificationTitle = "TITLE";
        public const string NotificationBody = "BODY";
        public const string NotificationImagePath = "PATH";
        public const string NotificationExtraTracking = "CATEGORY";
        public const string NotificationId = "ID";

        public override void OnReceive(Context context, Intent receiveIntent)
        {
            var id = receiveIntent?.GetIntExtra(NotificationId, 0) ?? 0;
            var body = receiveIntent?.GetStringExtra(NotificationBody);
            var title = receiveIntent?.GetStringExtra(NotificationTitle);
            var path = receiveIntent?.GetStringExtra(NotificationImagePath);
            var category = receiveIntent?.GetStringExtra(NotificationExtraTracking);

            // A missing id reads as 0, so intents without an id, body or title are dropped without
            // showing anything.
            if (id == 0 || string.IsNullOrWhiteSpace(body) || string.IsNullOrWhiteSpace(title))
            {
                return;
            }

            // Every map passed on carries "local", with a single space as its value.
            var data = new Dictionary<string, string> { ["local"] = " " };
            if (!string.IsNullOrWhiteSpace(category))
            {
                // CATEGORY holds a JSON object of string pairs. Its keys must differ from "local"
                // because Add rejects duplicate keys.
                var extras = JsonConvert.DeserializeObject<Dictionary<string, string>>(category);
                foreach (var extra in extras)
                {
                    data.Add(extra.Key, extra.Value);
                }
            }

            if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
            {
                // The bitmap is requested with size arguments 300 and 200.
                BitmapLoader.GetBitmap(path, 300,200).ContinueWith(t =>
                {
                    // This runs on the continuation's thread, not the receiver's.
                    var bitmap = t.Result;
                    CloudMessagingServerListener?.OnMessageReceived(data, true);
                    PlatformPushNotifications.ShowNotification(id, title, body, bitmap, null, data);
                });
            }
            else
            {
                CloudMessagingServerListener?.OnMessageReceived(data, true);
                PlatformPushNotifications.ShowNotification(id, title, body, null, null, data);
            }
        }
    }
}
