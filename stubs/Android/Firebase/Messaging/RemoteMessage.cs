// Stand-in for Firebase Cloud Messaging (no Android workload here): Firebase.Messaging.RemoteMessage, a received push message: its data and, for a notification message, the notification's title and body.

namespace Firebase.Messaging;

public sealed partial class RemoteMessage : Java.Lang.Object
{
    readonly Notification _notification;

    /// <summary>A message as the server sends it; a title or body makes it a notification message.</summary>
    public RemoteMessage(IDictionary<string, string> data, string title = null, string body = null)
    {
        Data = data;
        _notification = title == null && body == null ? null : new Notification(title, body);
    }

    public IDictionary<string, string> Data { get; }

    /// <summary>The notification part, or null for a data message.</summary>
    public Notification GetNotification() => _notification;
}
