// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.NotificationManagerCompat. Notifications are allowed; the posted ones are kept (one per id, for the whole program) so a test can find and tap them.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App;

public sealed class NotificationManagerCompat : Java.Lang.Object
{
    static readonly NotificationManagerCompat _instance = new();

    readonly Dictionary<int, Notification> _posted = new();

    NotificationManagerCompat()
    {
    }

    public static NotificationManagerCompat From(Context context) => _instance;

    /// <summary>The notifications showing now, by id.</summary>
    public IReadOnlyDictionary<int, Notification> Posted
    {
        get
        {
            lock (_posted)
                return new Dictionary<int, Notification>(_posted);
        }
    }

    public bool AreNotificationsEnabled() => true;

    public void Notify(int id, Notification notification)
    {
        lock (_posted)
            _posted[id] = notification;
    }

    public void Cancel(int id)
    {
        lock (_posted)
            _posted.Remove(id);
    }
}
