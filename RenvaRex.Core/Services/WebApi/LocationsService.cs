using System.Globalization;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// REST calls for locations near a point and for the user's favourite locations, under
/// api/locations. Site types go as repeated siteType arguments with their numbers, coordinates in
/// the invariant culture.
/// </summary>
public class LocationsService : BaseRestApiService, ILocationsService
{
    public LocationsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<(IReadOnlyList<Location>, string)> GetLocations(double latitude, double longitude, IEnumerable<SiteTypes> siteTypes, int radius, int numberOfItems,
        string paginationToken, CancellationToken cancellationToken)
    {
        var types = string.Concat((siteTypes ?? Enumerable.Empty<SiteTypes>()).Select(t => $"&siteType={(int)t}"));
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/locations?latitude={Format(latitude)}&longitude={Format(longitude)}&radius={radius}{types}";
        var (locations, headers) = await _restApiService.GetPaginated<List<Location>>(url, numberOfItems, 0, paginationToken, null, true, cancellationToken);

        return (locations ?? new List<Location>(), headers.PaginationToken);
    }

    /// <summary>
    /// Without a point the favourites come without distances.
    /// </summary>
    public async Task<IReadOnlyList<Location>> GetFavoriteLocations(double? latitude, double? longitude, SiteTypes siteType, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/locations/favorites?siteType={(int)siteType}";
        if (latitude.HasValue && longitude.HasValue)
        {
            url += $"&latitude={Format(latitude.Value)}&longitude={Format(longitude.Value)}";
        }

        var (locations, _) = await _restApiService.Get<List<Location>>(url, null, true, cancellationToken);

        return locations ?? new List<Location>();
    }

    private static string Format(double value) => value.ToString(CultureInfo.InvariantCulture);
}
