using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Distances and reverse geocoding from the platform location services.
    /// </summary>
    public interface IOldLocationService
    {
        /// <summary>
        /// Distance in meters between the two coordinates.
        /// </summary>
        double CalculateDistance(Coordinate from, Coordinate to);

        Task<Address> ReverseGeocode(Coordinate coordinates);
    }
}
