// Stand-in for Firebase Performance Monitoring (no Android workload here): Firebase.Perf.Metrics.Trace; nothing is timed or sent.

namespace Firebase.Perf.Metrics;

public sealed class Trace : Java.Lang.Object
{
    internal Trace()
    {
    }

    public void Start()
    {
    }

    public void Stop()
    {
    }

    public void PutAttribute(string attribute, string value)
    {
    }
}
