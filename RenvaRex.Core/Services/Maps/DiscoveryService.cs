/*
 * Sends discovery requests to the map API and returns either per-category counts or one page of
 * items of a given kind. Each public list method passes its own URL segment and item type to one
 * shared generic helper. That helper turns the region, optional target location and map settings
 * into a query string through the map helper, adds the sort as an integer, and asks the REST
 * service for a paginated list. The count request sends no target location and instead appends one
 * argument per selected pin type, grouped as posts, access points and underwater structures and
 * filtered by three caller-supplied lists.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.Services.Maps;

/// <summary>
/// Only the inherited _restApiService is used directly here; networking and JSON services are
/// passed through to the base class.
/// </summary>
public class DiscoveryService(
	INetworking networking,
	IRestApiService restApiService,
	IJsonService jsonService,
	IMapHelper mapHelper)
	: BaseRestApiService(networking, restApiService, jsonService), IDiscoveryService
{
	/// <summary>
	/// Supplies the settings query string for both the count request and every list request.
	/// </summary>
	private readonly IMapHelper _mapHelper = mapHelper;

	/// <summary>
	/// Returns only the deserialized counts and drops the second element of the REST result. A pin
	/// is sent only if it belongs to the matching group and is absent from that group's list, so
	/// each list removes types from the request rather than adding them.
	/// </summary>
	public async Task<DiscoverItemCount> GetCounts(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		IEnumerable<EntityType> postsLocalExcudedTypesDictionary,
		IEnumerable<EntityType> apLocalExcudedTypesDictionary,
		IEnumerable<EntityType> uwsLocalExcudedTypesDictionary,
		CancellationToken cancellationToken)
	{
		var queryString = _mapHelper.GetSettingsQueryString(mapRegion, null, mapDataSettings);
		// Joins the extra arguments with '&' whenever the settings query holds at least one
		// argument. An empty settings query gets no separator, and the exclusion arguments are
		// then appended directly.
		var extraQueryArgDivision = string.IsNullOrEmpty(queryString) ? string.Empty : "&";
		// For example, if Pins holds two post types and one access point type, and the post list
		// contains one of those posts, the result carries one postType argument and one apType
		// argument.
		var localExclusions = GetLocalLocalTypesQueryString(
			mapDataSettings.Pins.Where(p => p.IsPost() && !postsLocalExcudedTypesDictionary.Contains(p)),
			mapDataSettings.Pins.Where(p => p.IsAccessPoint() && !apLocalExcudedTypesDictionary.Contains(p)),
			mapDataSettings.Pins.Where(p => p.IsUnderwaterStructure() && !uwsLocalExcudedTypesDictionary.Contains(p)));

		// When both query parts are empty the URL ends at '?', and when only the type part is
		// empty it ends with the '&' separator.
		var url = $"{Configuration.ApiUrls.Map}api/discover/counts?{queryString}{extraQueryArgDivision}{localExclusions}";
		var (result, _) = await _restApiService.Get<DiscoverItemCount>(url, cancellationToken: cancellationToken);

		return result;
	}

	/// <summary>
	/// Writes each type as its integer enum value under a group-specific key. Posts come first,
	/// then access points, then underwater structures, and each group keeps its input order. A null
	/// or empty group adds nothing, so three empty groups yield an empty string, and a repeated
	/// type produces a repeated argument.
	/// </summary>
	private string GetLocalLocalTypesQueryString(
		IEnumerable<EntityType> postsTypes,
		IEnumerable<EntityType> apTypes,
		IEnumerable<EntityType> uwsTypes)
	{
		var localExcludedTypes = new List<string>();

		if (postsTypes != null && postsTypes.Any())
		{
			localExcludedTypes.AddRange(postsTypes.Select(x => $"postType={(int)x}"));
		}

		if (apTypes != null && apTypes.Any())
		{
			localExcludedTypes.AddRange(apTypes.Select(x => $"apType={(int)x}"));
		}

		if (uwsTypes != null && uwsTypes.Any())
		{
			localExcludedTypes.AddRange(uwsTypes.Select(x => $"uwsType={(int)x}"));
		}

		// Join puts '&' only between arguments, so the result never starts or ends with a
		// separator.
		return string.Join("&", localExcludedTypes);
	}

	/// <summary>
	/// Each list wrapper differs only in its URL segment and the item type it deserializes. The
	/// second tuple element is the token to pass back as paginationToken to get the next page.
	/// </summary>
	public Task<(IEnumerable<PostDiscoveryItem>, string? Pagination)> GetPosts(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<PostDiscoveryItem>(
			"posts",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	/// <summary>
	/// Follows the same flow as GetPosts, against the bodiesofwater segment.
	/// </summary>
	public Task<(IEnumerable<BodyOfWaterDiscoveryItem>, string? Pagination)> GetWaters(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<BodyOfWaterDiscoveryItem>(
			"bodiesofwater",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	public Task<(IEnumerable<SpeciesDiscoveryItem>, string? Pagination)> GetFishSpecies(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<SpeciesDiscoveryItem>(
			"fishspecies",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	public Task<(IEnumerable<AnglerDiscoveryItem>, string? Pagination)> GetAnglers(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<AnglerDiscoveryItem>(
			"anglers",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	public Task<(IEnumerable<BuoyDiscoveryItem>, string? Pagination)> GetBuoys(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<BuoyDiscoveryItem>(
			"buoys",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	public Task<(IEnumerable<GaugeDiscoveryItem>, string? Pagination)> GetGauges(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<GaugeDiscoveryItem>(
			"gauges",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	public Task<(IEnumerable<AccessPointDiscoveryItem>, string? Pagination)> GetAccessPoints(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<AccessPointDiscoveryItem>(
			"accesspoints",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	/// <summary>
	/// Follows the same flow as GetPosts, against the underwaterstructures segment.
	/// </summary>
	public Task<(IEnumerable<UnderwaterStructureDiscoveryItem>, string? Pagination)> GetUnderwaterStructures(
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
	{
		return GetListItems<UnderwaterStructureDiscoveryItem>(
			"underwaterstructures",
			mapRegion,
			mapDataSettings,
			targetLocation,
			sort,
			numberOfItems,
			paginationToken,
			cancellationToken);
	}

	/// <summary>
	/// Unlike GetCounts, this passes targetLocation to the map helper and adds no pin-type
	/// arguments. The sort is written as its integer value under orderBy. numberOfItems and the
	/// incoming token go to GetPaginated rather than into the URL, and the returned token is read
	/// from the response half of that call.
	/// </summary>
	private async Task<(IEnumerable<T> Result, string? PaginationToken)> GetListItems<T>(
		string urlSegment,
		MapRegion mapRegion,
		MapDataSettings mapDataSettings,
		Coordinate? targetLocation,
		DiscoverSort sort,
		int numberOfItems,
		string? paginationToken,
		CancellationToken cancellationToken)
		where T: DiscoveryItem, new()
	{
		var querystring = _mapHelper.GetSettingsQueryString(mapRegion, targetLocation, mapDataSettings);
		var url = $"{Configuration.ApiUrls.Map}api/discover/{urlSegment}?{querystring}&orderBy={(int) sort}";
		var (result, response) = await _restApiService.GetPaginated<List<T>>(url,
			numberOfItems,
			paginationToken: paginationToken,
			cancellationToken: cancellationToken);
		return (Result: result, response.PaginationToken);
	}
}
