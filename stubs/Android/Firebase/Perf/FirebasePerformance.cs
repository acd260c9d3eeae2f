// Stand-in for Firebase Performance Monitoring (no Android workload here): Firebase.Perf.FirebasePerformance; traces are recorded nowhere.
using Firebase.Perf.Metrics;

namespace Firebase.Perf;

public sealed class FirebasePerformance : Java.Lang.Object
{
    public static Trace StartTrace(string traceName) => new Trace();
}
