// Stand-in for Firebase Analytics (no Android workload here): Firebase.Analytics.FirebaseAnalytics.Param, the standard parameter names.

namespace Firebase.Analytics;

public sealed partial class FirebaseAnalytics
{
    public static class Param
    {
        public const string ScreenClass = "screen_class";
        public const string ScreenName = "screen_name";
    }
}
