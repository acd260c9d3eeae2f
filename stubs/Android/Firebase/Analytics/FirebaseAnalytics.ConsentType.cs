// Stand-in for Firebase Analytics (no Android workload here): Firebase.Analytics.FirebaseAnalytics.ConsentType.

namespace Firebase.Analytics;

public sealed partial class FirebaseAnalytics
{
    public enum ConsentType
    {
        AnalyticsStorage,
    }
}
