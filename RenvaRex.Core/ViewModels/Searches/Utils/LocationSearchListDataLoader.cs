/*
 * Wraps ILocationsSearchService for the location search list. A blank or whitespace term returns
 * empty items and tags with a null pagination token, without calling the service. Otherwise it
 * queries with the preferences' user id and a fixed page size of 20, throws when the response
 * status is Failed, and stores the response's search token for the next request.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public class LocationSearchListDataLoader : ILocationSearchListDataLoader
{
    private ILocationsSearchService _locationsSearchService;
    private ICoreServices _coreServices;

    public const int SEARCH_PAGE_SIZE = 20;

    /// <summary>
    /// Sent with every request and replaced after each non-failed response. It is shared by all
    /// searches made through this instance.
    /// </summary>
    private string _searchToken = "";

    public LocationSearchListDataLoader(ICoreServices coreServices, ILocationsSearchService locationsSearchService)
    {
        _coreServices = coreServices;
        _locationsSearchService = locationsSearchService;
    }

    public async Task<(MapSearchResult, string)> Search(string searchTerm, string tag, MapRegion mapRegion, Coordinate myLocation, string paginationToken, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(searchTerm))
        {
            return (new MapSearchResult
            {
                Items = new List<MapSearchModel>(),
                Tags = new List<string>(),
            }, null);
        }

        (JResponse<MapSearchResult>, string) response = await _locationsSearchService.Search(searchTerm, tag, mapRegion, myLocation, _coreServices.Preferences.UserId, SEARCH_PAGE_SIZE, paginationToken, _searchToken, cancellationToken);
        JResponse<MapSearchResult> result = response.Item1;
        if (result.Status == ResponseStatus.Failed)
        {
            // The failure surfaces as a plain Exception carrying the service's message, and
            // _searchToken stays unchanged.
            throw new Exception(result.ErrorMessage);
        }

        _searchToken = result.SearchToken;

        // The second element is the pagination token, and SearchLocationsComponent treats null as
        // the end of results.
        return (result.Result, response.Item2);
    }
}
