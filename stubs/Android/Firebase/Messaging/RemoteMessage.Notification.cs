// Stand-in for Firebase Cloud Messaging (no Android workload here): Firebase.Messaging.RemoteMessage.Notification, the notification part of a message.

namespace Firebase.Messaging;

public sealed partial class RemoteMessage
{
    public sealed class Notification : Java.Lang.Object
    {
        internal Notification(string title, string body)
        {
            Title = title;
            Body = body;
        }

        public string Title { get; }

        public string Body { get; }
    }
}
