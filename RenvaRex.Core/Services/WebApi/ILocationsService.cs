using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Locations (bodies of water, buoys, gauges...) near a point, and the user's favourites.
/// </summary>
public interface ILocationsService
{
    /// <summary>
    /// Locations of the given types within radius meters, one page at a time.
    /// </summary>
    Task<(IReadOnlyList<Location>, string)> GetLocations(double latitude, double longitude, IEnumerable<SiteTypes> siteTypes, int radius, int numberOfItems,
        string paginationToken, CancellationToken cancellationToken);

    /// <summary>
    /// The user's favourite locations of the type, with distances from the point when it is given.
    /// </summary>
    Task<IReadOnlyList<Location>> GetFavoriteLocations(double? latitude, double? longitude, SiteTypes siteType, CancellationToken cancellationToken);
}
