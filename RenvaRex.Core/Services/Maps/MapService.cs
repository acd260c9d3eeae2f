/*
 * Builds map API URLs from the configured map base URL, a route and the map helper's settings
 * query, then fetches pins, tile points or pin details through the REST service's GET and drops
 * its second result. The bounding-box calls hand the region to the helper; the body-of-water, user
 * and group calls hand it null, and the tile call hands null for both region and location. Every
 * call turns a null result into an empty list, and the post count into 0, so callers always get a
 * value.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Maps.Utils;

namespace RenvaRex.Core.Services.Maps;

/// <summary>
/// Client for the map pins and pin details of the map API. Every request carries the pin settings
/// through the map helper's query, as the discover endpoints do; canLoadPoIs false asks for post
/// pins only.
/// </summary>
public class MapService(
	INetworking networking,
	IRestApiService restApiService,
	IJsonService jsonService,
	IMapHelper mapHelper)
	: BaseRestApiService(networking, restApiService, jsonService), IMapService
{
	/// <summary>
	/// The only dependency this class keeps; the other three go to the base class.
	/// </summary>
	private readonly IMapHelper _mapHelper = mapHelper;

	public async Task<(IList<MapItem>, int)> GetMapItemsByBoundingBox(MapRegion mapRegion, Coordinate myLocation, bool canLoadPoIs, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		// The bool is written by its ToString, so the query ends in loadPoIs=True or
		// loadPoIs=False.
		var url = $"{Configuration.ApiUrls.Map}api/map/items?{_mapHelper.GetSettingsQueryString(mapRegion, myLocation, mapSettings)}&loadPoIs={canLoadPoIs}";
		var (result, _) = await _restApiService.Get<MapItemsResult>(url, cancellationToken: cancellationToken);

		// The post count comes from the same response as the pins; a null response gives an empty
		// list and 0.
		return (result?.Items ?? new List<MapItem>(), result?.PostsCount ?? 0);
	}

	public async Task<IList<MapItem>> GetMapItemsByBodyOfWater(string bodyOfWaterId, Coordinate myLocation, bool canLoadPoIs, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		// No region is passed: the body of water in the route selects the pins, while myLocation
		// still goes to the helper.
		var url = $"{Configuration.ApiUrls.Map}api/map/bodiesofwater/{bodyOfWaterId}/items?{_mapHelper.GetSettingsQueryString(null, myLocation, mapSettings)}&loadPoIs={canLoadPoIs}";
		var (result, _) = await _restApiService.Get<List<MapItem>>(url, cancellationToken: cancellationToken);

		return result ?? new List<MapItem>();
	}

	/// <summary>
	/// Tiles are addressed as zoom/x/y.
	/// </summary>
	public async Task<IList<MapPoint>> GetMapItemsByTilesCoordinates(MapTilesCoordinates mapTilesCoordinates, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		// For zoom 12, x 2200 and y 1300 the route is api/map/tiles/12/2200/1300.
		var url = $"{Configuration.ApiUrls.Map}api/map/tiles/{mapTilesCoordinates.Z}/{mapTilesCoordinates.X}/{mapTilesCoordinates.Y}?{_mapHelper.GetSettingsQueryString(null, null, mapSettings)}";
		var (result, _) = await _restApiService.Get<List<MapPoint>>(url, cancellationToken: cancellationToken);

		return result ?? new List<MapPoint>();
	}

	public Task<IList<MapItemDetail>> GetMapItemsDetailByBoundingBox(MapRegion mapRegion, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		return GetDetails("api/map/details", mapRegion, distanceTargetLocation, mapSettings, cancellationToken);
	}

	public Task<IList<MapItemDetail>> GetMapItemsDetailByBodyOfWater(string bodyOfWaterId, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		return GetDetails($"api/map/bodiesofwater/{bodyOfWaterId}/details", null, distanceTargetLocation, mapSettings, cancellationToken);
	}

	public Task<IList<MapItemDetail>> GetMapItemsDetailByUser(string userId, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		return GetDetails($"api/map/users/{userId}/details", null, distanceTargetLocation, mapSettings, cancellationToken);
	}

	public Task<IList<MapItemDetail>> GetMapItemsDetailByGroup(string groupId, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		return GetDetails($"api/map/groups/{groupId}/details", null, distanceTargetLocation, mapSettings, cancellationToken);
	}

	/// <summary>
	/// Distances in the details are measured from distanceTargetLocation.
	/// </summary>
	private async Task<IList<MapItemDetail>> GetDetails(string route, MapRegion mapRegion, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken)
	{
		// Each route given here starts without a slash and is joined to the base URL as is; the
		// bounding-box details are the only caller that passes a region.
		var url = $"{Configuration.ApiUrls.Map}{route}?{_mapHelper.GetSettingsQueryString(mapRegion, distanceTargetLocation, mapSettings)}";
		var (result, _) = await _restApiService.Get<List<MapItemDetail>>(url, cancellationToken: cancellationToken);

		return result ?? new List<MapItemDetail>();
	}
}
