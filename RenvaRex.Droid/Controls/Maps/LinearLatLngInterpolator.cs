/*
 * Blends latitude and longitude separately: fraction 0 gives a, 1 gives b, and 0.5 gives the
 * midpoint of both coordinates.
 */
using Android.Gms.Maps.Model;

namespace RenvaRex.Droid.Controls.Maps
{
    public class LinearLatLngInterpolator : LatLngInterpolator
    {
        public LatLng Interpolate(float fraction, LatLng a, LatLng b)
        {
            double lat = (b.Latitude - a.Latitude) * fraction + a.Latitude;
            double log = (b.Longitude - a.Longitude) * fraction + a.Longitude;
            return new LatLng(lat, log);
        }
    }
}
