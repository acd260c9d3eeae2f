// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.GoogleApiAvailability; Google Play services are not on this machine, so it answers ServiceMissing.
using Android.Content;

namespace Android.Gms.Common;

public class GoogleApiAvailability : Java.Lang.Object
{
    public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

    public virtual int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.ServiceMissing;
}
