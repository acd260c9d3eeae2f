// Stand-in for Mono.Android (no Android workload here): Android.App.NotificationChannel.
namespace Android.App;

/// <summary>
/// A plain holder here: Android's channel also has setters.
/// </summary>
public class NotificationChannel : Java.Lang.Object
{
    public NotificationChannel(string id, string name, NotificationImportance importance)
    {
        Id = id;
        Name = name;
        Importance = importance;
    }

    public string Id { get; }

    public string Name { get; }

    public NotificationImportance Importance { get; }
}
