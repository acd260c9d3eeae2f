// Stand-in for Firebase Analytics (no Android workload here): Firebase.Analytics.FirebaseAnalytics.ConsentStatus.

namespace Firebase.Analytics;

public sealed partial class FirebaseAnalytics
{
    public enum ConsentStatus
    {
        Granted,
    }
}
