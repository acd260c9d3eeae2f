// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.ConnectionResult codes.

namespace Android.Gms.Common;

public sealed class ConnectionResult : Java.Lang.Object
{
    public const int Success = 0;
    public const int ServiceMissing = 1;
}
