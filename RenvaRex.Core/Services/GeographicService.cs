/*
 * Splits its work into two parts. The country list is built once from the platform's culture data
 * and held for the process. States, areas, localities and friendly names come from per-call GETs
 * against the general API, and their results are passed on as received, null included.
 */
using System.Globalization;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

/// <summary>
/// Countries come from the platform's region data (id = the region's geographical id, English
/// name, sorted by name); states, areas and place names come from the web API under
/// api/geography. Coordinates use the invariant culture.
/// </summary>
public class GeographicService : BaseRestApiService, IGeographicService
{
    /// <summary>
    /// Static and lazy: the list is built on the first GetCountries call and shared by every
    /// instance. Lazy's default mode runs LoadCountries once even when threads race.
    /// </summary>
    private static readonly Lazy<IList<IdDescription<long>>> Countries = new(LoadCountries);

    public GeographicService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    /// <summary>
    /// Each call returns the same mutable list, so a caller that sorts or edits it changes what
    /// every later caller sees.
    /// </summary>
    public IList<IdDescription<long>> GetCountries() => Countries.Value;

    public async Task<IEnumerable<IdDescriptionWithAbbreviation<long>>> GetStates(long countryId, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/geography/countries/{countryId}/states";
        var (states, _) = await _restApiService.Get<List<IdDescriptionWithAbbreviation<long>>>(url, null, true, cancellationToken);

        // There is no empty fallback here, so a null payload reaches the caller.
        return states;
    }

    public async Task<IEnumerable<IdDescription<long>>> GetAreas(long stateId, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/geography/states/{stateId}/areas";
        var (areas, _) = await _restApiService.Get<List<IdDescription<long>>>(url, null, true, cancellationToken);

        return areas;
    }

    /// <summary>
    /// includeBow adds the body of water at the point, when there is one.
    /// </summary>
    public async Task<LocationInfo> GetLocality(double latitude, double longitude, bool includeBow, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/geography/locality?latitude={Format(latitude)}&longitude={Format(longitude)}&includeBow={includeBow}";
        var (locality, _) = await _restApiService.Get<LocationInfo>(url, null, true, cancellationToken);

        return locality;
    }

    public async Task<string> GetFriendlyName(double latitude, double longitude, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/geography/friendlyname?latitude={Format(latitude)}&longitude={Format(longitude)}";
        var (name, _) = await _restApiService.Get<string>(url, null, true, cancellationToken);

        return name;
    }

    private static string Format(double value) => value.ToString(CultureInfo.InvariantCulture);

    private static IList<IdDescription<long>> LoadCountries()
    {
        // Specific cultures such as en-US and es-US both map to region US. The filter drops
        // regions whose code is not two letters, GroupBy keeps the first entry per code, and the
        // list is ordered by English name, ignoring case.
        return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture =>
            {
                try
                {
                    // RegionInfo throws ArgumentException for a culture name it cannot map to a
                    // region. That culture becomes null and is filtered out below.
                    return new RegionInfo(culture.Name);
                }
                catch (ArgumentException)
                {
                    return null;
                }
            })
            .Where(region => region != null && region.TwoLetterISORegionName.Length == 2 && region.TwoLetterISORegionName.All(char.IsLetter))
            .GroupBy(region => region.TwoLetterISORegionName)
            .Select(group => new IdDescription<long> { Id = group.First().GeoId, Description = group.First().EnglishName })
            .OrderBy(country => country.Description, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }
}
