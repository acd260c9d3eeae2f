// Stand-in for Firebase Cloud Messaging (no Android workload here): Firebase.Messaging.RemoteMessage, a received push message.

namespace Firebase.Messaging;

public sealed class RemoteMessage : Java.Lang.Object
{
    public IDictionary<string, string> Data { get; } = new Dictionary<string, string>();
}
