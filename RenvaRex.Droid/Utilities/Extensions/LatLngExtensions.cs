/*
 * Converts a Google Maps LatLng back into the core Coordinate model, the reverse of
 * CoordinateExtensions.ToLatLng.
 */
using Android.Gms.Maps.Model;
using RenvaRex.Core.Models;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class LatLngExtensions
    {
        #region Public Static Methods

        public static Coordinate ToCoordinate(this LatLng latLng)
        {
            return new Coordinate(latLng.Latitude, latLng.Longitude);
        }

        #endregion
    }
}
