// Stand-in for Google Play services Location (no Android workload here): Android.Gms.Location.LocationRequest.Builder.

namespace Android.Gms.Location;

public sealed partial class LocationRequest
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder(int priority, long intervalMillis)
        {
        }

        public Builder SetMinUpdateDistanceMeters(float minUpdateDistanceMeters) => this;

        public Builder SetMinUpdateIntervalMillis(long minUpdateIntervalMillis) => this;

        public LocationRequest Build() => new LocationRequest();
    }
}
