/*
 * Calls the general API's map modes endpoints to list, create, update, delete and reorder map
 * modes. Each method makes one REST call, and only the list call returns data to the caller.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.Maps;

public class MapModesService(
    INetworking networking,
    IRestApiService restApiService,
    IJsonService jsonService)
    : BaseRestApiService(networking, restApiService, jsonService), IMapModesService
{
    /// <summary>
    /// Returns the deserialized list and drops the second element of the REST result.
    /// </summary>
    public async Task<IEnumerable<MapMode>> GetMapModes(CancellationToken cancellationToken)
    {
        var url = $"{Configuration.ApiUrls.General}api/mapmodes/";
        var (mapModes, _) = await _restApiService.Get<IEnumerable<MapMode>>(url, cancellationToken: cancellationToken);
        return mapModes;
    }

    /// <summary>
    /// Posts the whole mode to the collection URL and discards the typed response.
    /// </summary>
    public async Task CreateMapMode(MapMode mapMode, CancellationToken cancellationToken)
    {
        var url = $"{Configuration.ApiUrls.General}api/mapmodes/";
        await _restApiService.Post<object, MapMode>(url, mapMode, cancellationToken: cancellationToken);
    }

    public async Task UpdateMapMode(MapMode mapMode, CancellationToken cancellationToken)
    {
        // The mode's Id selects the resource in the path, while the whole object is sent as the
        // body.
        var url = $"{Configuration.ApiUrls.General}api/mapmodes/{mapMode.Id}";
        await _restApiService.Put<object, MapMode>(url, mapMode, cancellationToken: cancellationToken);
    }

    public async Task DeleteMapMode(string id, CancellationToken cancellationToken)
    {
        var url = $"{Configuration.ApiUrls.General}api/mapmodes/{id}";
        await _restApiService.Delete<object>(url, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Sends the identifiers as the request body in the order the caller gives them.
    /// </summary>
    public async Task SortMapModes(IEnumerable<string> mapModesIds, CancellationToken cancellationToken)
    {
        var url = $"{Configuration.ApiUrls.General}api/mapmodes/order";
        await _restApiService.Post<object, IEnumerable<string>>(url, mapModesIds, cancellationToken: cancellationToken);
    }
}
