// Stand-in for Mono.Android (no Android workload here): Android.App.NotificationImportance.
namespace Android.App;

public enum NotificationImportance
{
    Default = 3,
    High = 4,
}
