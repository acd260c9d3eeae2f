// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.GoogleApiAvailability; Google Play services count as installed while the device has a position (FusedLocationProviderClient.FixedPosition, which they deliver), and as missing without one.
using Android.Content;

namespace Android.Gms.Common;

public class GoogleApiAvailability : Java.Lang.Object
{
    public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

    public virtual int IsGooglePlayServicesAvailable(Context context)
        => Android.Gms.Location.FusedLocationProviderClient.FixedPosition != null ? ConnectionResult.Success : ConnectionResult.ServiceMissing;
}
