// Stand-in for Mono.Android (no Android workload here): Java.Util.Date, milliseconds since the epoch.

namespace Java.Util;

public class Date : Java.Lang.Object
{
    public Date()
        : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
    {
    }

    public Date(long date)
    {
        Time = date;
    }

    public long Time { get; set; }
}
