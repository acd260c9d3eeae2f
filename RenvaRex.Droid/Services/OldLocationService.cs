/*
 * Wraps Android location APIs for two jobs: the distance between two coordinates, and reverse
 * geocoding of a coordinate. For reverse geocoding, the injected address helper turns the first
 * geocoder match into the core Address model. If there is no match, ReverseGeocode returns null.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Locations;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.Services;
using Android.Content;
using Location = Android.Locations.Location;

namespace RenvaRex.Droid.Services
{
    public sealed class OldLocationService : IOldLocationService
    {
        private IAddressHelper _addressHelper;

        public OldLocationService(IAddressHelper addressHelper)
        {
            _addressHelper = addressHelper;
        }

        public double CalculateDistance(Coordinate from, Coordinate to)
        {
            // Builds two Android Location objects from the coordinates so that the platform's
            // DistanceTo can do the calculation.
            var fromP = new Location("from");
            fromP.Latitude = from.Latitude;
            fromP.Longitude = from.Longitude;
            var toP = new Location("to")
            {
                Latitude = to.Latitude,
                Longitude = to.Longitude
            };

            // DistanceTo returns metres as a float, and the result is widened to double.
            return Convert.ToDouble(fromP.DistanceTo(toP));
        }

        public async Task<RenvaRex.Core.Models.Locations.Address> ReverseGeocode(Coordinate coordinates)
        {
            // A maximum of 1 result is requested, so the list holds zero or one address.
            var locationAddressList = await new Geocoder(Application.Context).GetFromLocationAsync(coordinates.Latitude, coordinates.Longitude, 1);
            RenvaRex.Core.Models.Locations.Address address = null;
            // An empty result list leaves address as null, and that null is what the caller
            // receives.
            if (locationAddressList.Count > 0)
            {
                // The Android address fields are passed in this fixed order: feature name,
                // sub-thoroughfare, thoroughfare, sub-locality, locality, admin area, country
                // name, postal code.
                address = _addressHelper.CreateAddress((locationAddressList[0].FeatureName), (locationAddressList[0].SubThoroughfare), (locationAddressList[0].Thoroughfare), (locationAddressList[0].SubLocality), (locationAddressList[0].Locality), (locationAddressList[0].AdminArea), (locationAddressList[0].CountryName), (locationAddressList[0].PostalCode));
            }

            return address;
        }

    }
}
