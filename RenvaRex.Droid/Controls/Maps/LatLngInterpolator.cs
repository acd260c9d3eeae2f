/*
 * A contract for computing a LatLng between two points at a given fraction.
 */
using Android.Gms.Maps.Model;

namespace RenvaRex.Droid.Controls.Maps
{
    public interface LatLngInterpolator
    {
        LatLng Interpolate(float fraction, LatLng a, LatLng b);
    }
}
