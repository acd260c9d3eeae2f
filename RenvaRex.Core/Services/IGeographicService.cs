/*
 * Looks up geography: the country list synchronously, then states by country id and areas by state
 * id, plus a locality and a friendly name from latitude and longitude. Every lookup apart from
 * countries returns a Task and takes a cancellation token.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Services;

public interface IGeographicService
{
    IList<IdDescription<long>> GetCountries();
    Task<IEnumerable<IdDescriptionWithAbbreviation<long>>> GetStates(long countryId, CancellationToken cancellationToken);
    Task<IEnumerable<IdDescription<long>>> GetAreas(long stateId, CancellationToken cancellationToken);
    /// <summary>
    /// Unlike GetFriendlyName, this returns a full LocationInfo and takes an extra includeBow flag.
    /// </summary>
    Task<LocationInfo> GetLocality(double latitude, double longitude, bool includeBow, CancellationToken cancellationToken);
    /// <summary>
    /// Get a location friendly name based on latitude and longitude
    /// </summary>
    Task<string> GetFriendlyName(double latitude, double longitude, CancellationToken cancellationToken);
}
