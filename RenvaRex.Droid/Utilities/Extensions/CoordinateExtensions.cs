/*
 * Converts the core Coordinate model to the Google Maps LatLng type, copying latitude and
 * longitude unchanged.
 */
using Android.Gms.Maps.Model;
using RenvaRex.Core.Models;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class CoordinateExtensions
    {
        #region Public Static Methods

        public static LatLng ToLatLng(this Coordinate coordinate)
        {
            return new LatLng(coordinate.Latitude, coordinate.Longitude);
        }

        #endregion
    }
}
