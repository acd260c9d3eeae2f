// Stand-in for Firebase Analytics (no Android workload here): Firebase.Analytics.FirebaseAnalytics.Event, the standard event names.

namespace Firebase.Analytics;

public sealed partial class FirebaseAnalytics
{
    public static class Event
    {
        public const string ScreenView = "screen_view";
    }
}
