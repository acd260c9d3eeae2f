// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.FusedLocationProviderClient; there is no location provider, so no location is ever delivered.
using Android.OS;

namespace Android.Gms.Location;

public class FusedLocationProviderClient : Java.Lang.Object
{
    internal FusedLocationProviderClient()
    {
    }

    public System.Threading.Tasks.Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Looper looper) => System.Threading.Tasks.Task.CompletedTask;

    public Android.Gms.Tasks.Task RemoveLocationUpdates(LocationCallback callback) => new Android.Gms.Tasks.Task(null);
}
