// Stand-in for Mono.Android (no Android workload here): Android.App.NotificationManager; the notifications are those NotificationManagerCompat keeps, so Cancel takes one away there. Channels are only remembered.
using Android.Content;

namespace Android.App;

public class NotificationManager : Java.Lang.Object
{
    readonly Dictionary<string, NotificationChannel> _channels = new();

    internal NotificationManager()
    {
    }

    public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);

    public void CreateNotificationChannel(NotificationChannel channel)
    {
        lock (_channels)
            _channels[channel.Id] = channel;
    }

    public void Cancel(int id) => AndroidX.Core.App.NotificationManagerCompat.From(null).Cancel(id);
}
