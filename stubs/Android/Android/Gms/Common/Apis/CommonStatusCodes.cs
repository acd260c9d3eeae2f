// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.Apis.CommonStatusCodes.

namespace Android.Gms.Common.Apis;

public class CommonStatusCodes : Java.Lang.Object
{
    public const int Success = 0;
    public const int Timeout = 15;
    public const int ApiNotConnected = 17;
}
