// Stand-in for Google Play services Maps (no Android workload here): Android.Gms.Maps.Model.LatLngBounds.Builder, the smallest box holding the included points.

namespace Android.Gms.Maps.Model;

public sealed partial class LatLngBounds
{
    public sealed class Builder : Java.Lang.Object
    {
        double _south = double.PositiveInfinity;
        double _north = double.NegativeInfinity;
        double _west = double.PositiveInfinity;
        double _east = double.NegativeInfinity;

        public Builder Include(LatLng point)
        {
            _south = Math.Min(_south, point.Latitude);
            _north = Math.Max(_north, point.Latitude);
            _west = Math.Min(_west, point.Longitude);
            _east = Math.Max(_east, point.Longitude);
            return this;
        }

        public LatLngBounds Build() => new LatLngBounds(new LatLng(_south, _west), new LatLng(_north, _east));
    }
}
