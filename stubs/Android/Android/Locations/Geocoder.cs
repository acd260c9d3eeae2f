// Stand-in for Mono.Android (no Android workload here): Android.Locations.Geocoder; there is no geocoding service here, so no address is found.
using Android.Content;

namespace Android.Locations;

public sealed class Geocoder : Java.Lang.Object
{
    public Geocoder(Context context)
    {
    }

    public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) => Task.FromResult<IList<Address>>(new List<Address>());
}
