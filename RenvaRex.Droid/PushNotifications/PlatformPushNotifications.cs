using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Tasks;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Messaging;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.Services;
using RenvaRex.Droid.PushNotifications.BroadcastReceivers;
using RenvaRex.Droid.PushNotifications.Helpers;
using MvvmCross;
using Newtonsoft.Json;
using Task = System.Threading.Tasks.Task;

namespace RenvaRex.Droid.PushNotifications
{
    /// <summary>
    /// Android side of push notifications: the Firebase push token, notifications shown in the app's
    /// channel, and local notifications scheduled with the alarm manager. Tapping a notification
    /// sends its data to ActionNotificationReceiver; a scheduled one is shown by
    /// ScheduleNotificationReceiver when its time comes. Messages and taps are handed to the push
    /// notification manager, when one is registered.
    /// </summary>
    public class PlatformPushNotifications : IPlatformPushNotifications, IPlatformPushNotificationsDroid
    {
        private const string ChannelId = "renvarex_notifications";
        private const string ChannelName = "Notifications";
        private const string NotificationIdExtra = "notificationId";

        /// <summary>
        /// Ids start from the clock, so ids of notifications scheduled in an earlier run are not
        /// given again.
        /// </summary>
        private static int _lastId = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() & 0x3FFFFFFF);

        private readonly ILog _log;

        public PlatformPushNotifications(ILog log)
        {
            _log = log;
        }

        private static Context Context => Android.App.Application.Context;

        public DeviceType DeviceType => DeviceType.Android;

        public bool ArePushNotificationsEnabled => NotificationManagerCompat.From(Context).AreNotificationsEnabled();

        /// <summary>
        /// Null when Firebase gives no token.
        /// </summary>
        public Task<string> GetToken()
        {
            return Task.Run(() => TasksClass.Await(FirebaseMessaging.Instance.GetToken())?.ToString());
        }

        public async Task<bool> IsInitialized()
        {
            return !string.IsNullOrEmpty(await GetToken());
        }

        /// <summary>
        /// Hands the token to the push notification manager, or tells it that there is none.
        /// </summary>
        public async Task RegisterOnCloudMessagingServerIfNeeded()
        {
            var token = await GetToken();
            var listener = Listener;
            if (listener == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(token))
            {
                listener.OnError("No push notification token");
                return;
            }

            listener.OnToken(token);
        }

        public Task UnregisterOnCloudMessagingServerIfNeeded()
        {
            return Task.Run(() => TasksClass.Await(FirebaseMessaging.Instance.DeleteToken()));
        }

        public void ShowNotification(string title, string body, IDictionary<string, string> data)
        {
            ShowNotification(NextId(), title, body, null, null, data);
        }

        /// <summary>
        /// The id is the notification's number as text. The attachment is the picture file at
        /// attachmentPath (its name is not needed on Android).
        /// </summary>
        public string ScheduleNotification(string title, string body, string attachmentPath, string attachmentName, Dictionary<string, string> extraTracking, TimeSpan delay)
        {
            var id = NextId();
            var intent = new Intent(Context, typeof(ScheduleNotificationReceiver));
            intent.PutExtra(ScheduleNotificationReceiver.NotificationId, id);
            intent.PutExtra(ScheduleNotificationReceiver.NotificationTitle, title);
            intent.PutExtra(ScheduleNotificationReceiver.NotificationBody, body);
            intent.PutExtra(ScheduleNotificationReceiver.NotificationImagePath, attachmentPath);
            if (extraTracking?.Count > 0)
            {
                intent.PutExtra(ScheduleNotificationReceiver.NotificationExtraTracking, JsonConvert.SerializeObject(extraTracking));
            }

            var triggerAt = DateTimeOffset.UtcNow.Add(delay).ToUnixTimeMilliseconds();
            AlarmManager.Set(AlarmType.RtcWakeup, triggerAt, SchedulePendingIntent(id, intent));
            return id.ToString();
        }

        /// <summary>
        /// Cancels the scheduled notification with that id and takes it away if it is showing.
        /// </summary>
        public void RemoveNotification(string id)
        {
            if (!int.TryParse(id, out var notificationId))
            {
                return;
            }

            AlarmManager.Cancel(SchedulePendingIntent(notificationId, new Intent(Context, typeof(ScheduleNotificationReceiver))));
            NotificationManagerCompat.From(Context).Cancel(notificationId);
        }

        public void OnMessageOpened(Bundle bundle)
        {
            Listener?.OnMessageOpened(ToDictionary(bundle), null);
        }

        public void OnLocalMessageOpened(Bundle bundle)
        {
            Listener?.OnLocalMessageOpened(ToDictionary(bundle));
        }

        /// <summary>
        /// A notification message is shown with its data, so that a tap opens what the data names.
        /// </summary>
        public Task OnMessageReceived(RemoteMessage message)
        {
            try
            {
                Listener?.OnMessageReceived(message?.Data ?? new Dictionary<string, string>());
                var notification = message?.GetNotification();
                if (notification != null)
                {
                    ShowNotification(notification.Title, notification.Body, message.Data);
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows a notification in the app's channel, with the picture as a big picture and the
        /// data as the extras that a tap hands to ActionNotificationReceiver. The same id replaces
        /// the notification shown with it.
        /// </summary>
        public static void ShowNotification(int id, string title, string body, Bitmap picture, Bitmap largeIcon, IDictionary<string, string> data)
        {
            var context = Context;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                NotificationManager.FromContext(context)?.CreateNotificationChannel(new NotificationChannel(ChannelId, ChannelName, NotificationImportance.Default));
            }

            var tapIntent = new Intent(context, typeof(ActionNotificationReceiver));
            tapIntent.PutExtras(data);
            tapIntent.PutExtra(NotificationIdExtra, id);

            var builder = new NotificationCompat.Builder(context, ChannelId)
                .SetSmallIcon(context.ApplicationInfo.Icon)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetAutoCancel(true)
                .SetContentIntent(PendingIntent.GetBroadcast(context, id, tapIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable));

            if (largeIcon != null)
            {
                builder.SetLargeIcon(largeIcon);
            }

            if (picture != null)
            {
                builder.SetStyle(new NotificationCompat.BigPictureStyle().BigPicture(picture));
            }

            NotificationManagerCompat.From(context).Notify(id, builder.Build());
        }

        private static IPushNotificationManager Listener
            => Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<IPushNotificationManager>(out var manager) ? manager : null;

        private static AlarmManager AlarmManager => (AlarmManager)Context.GetSystemService(Android.Content.Context.AlarmService);

        private static PendingIntent SchedulePendingIntent(int id, Intent intent)
            => PendingIntent.GetBroadcast(Context, id, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

        private static int NextId() => Interlocked.Increment(ref _lastId);

        private static Dictionary<string, string> ToDictionary(Bundle bundle)
            => bundle?.KeySet().ToDictionary(key => key, key => bundle.Get(key)?.ToString()) ?? new Dictionary<string, string>();
    }
}
