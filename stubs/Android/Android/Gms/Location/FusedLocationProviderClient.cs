// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.FusedLocationProviderClient; it delivers the device's fixed position that a run sets (RENVAREX_DEVICE_POSITION as "latitude,longitude", or FixedPosition, which tests set), as an emulator's fixed location, once a second to each callback while its updates are requested; with none set, no location is ever delivered.
using System.Globalization;
using Android.OS;

namespace Android.Gms.Location;

public class FusedLocationProviderClient : Java.Lang.Object
{
    static readonly Dictionary<LocationCallback, CancellationTokenSource> _updates = new();

    internal FusedLocationProviderClient()
    {
    }

    /// <summary>The device's position; null: the device has no location.</summary>
    public static (double Latitude, double Longitude)? FixedPosition { get; set; } = Parse(System.Environment.GetEnvironmentVariable("RENVAREX_DEVICE_POSITION"));

    /// <summary>Replaces the callback's earlier request.</summary>
    public System.Threading.Tasks.Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Looper looper)
    {
        var updates = new CancellationTokenSource();
        lock (_updates)
        {
            if (_updates.Remove(callback, out var earlier))
                earlier.Cancel();
            _updates[callback] = updates;
        }
        System.Threading.Tasks.Task.Run(async () =>
        {
            while (!updates.IsCancellationRequested && FixedPosition is { } position)
            {
                var location = new Android.Locations.Location("fused") { Latitude = position.Latitude, Longitude = position.Longitude, Accuracy = 1, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
                callback.OnLocationResult(LocationResult.Create(new[] { location }));
                await System.Threading.Tasks.Task.Delay(1000);
            }
        });
        return System.Threading.Tasks.Task.CompletedTask;
    }

    public Android.Gms.Tasks.Task RemoveLocationUpdates(LocationCallback callback)
    {
        lock (_updates)
            if (_updates.Remove(callback, out var updates))
                updates.Cancel();
        return new Android.Gms.Tasks.Task(null);
    }

    static (double, double)? Parse(string position)
    {
        var parts = position?.Split(',');
        return parts?.Length == 2 ? (double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)) : null;
    }
}
