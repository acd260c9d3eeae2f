// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.Apis.Statuses (com.google.android.gms.common.api.Status).

namespace Android.Gms.Common.Apis;

public sealed class Statuses : Java.Lang.Object
{
    public Statuses(int statusCode)
    {
        StatusCode = statusCode;
    }

    public int StatusCode { get; }
}
