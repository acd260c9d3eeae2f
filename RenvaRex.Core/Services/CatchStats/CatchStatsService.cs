/*
 * Builds catch statistics URLs for two scopes and sends them with GET through the injected REST
 * service. The entity scope puts the entity route and id in the path; the region scope uses a
 * fixed path and a query argument made by the map helper. Each public method assembles a sequence
 * of query arguments, and WithQuery joins them into the final URL. Get returns only the body,
 * while GetPage also reads the next-page token from the response headers. The entity and region
 * variants differ only in the base URL and in whether the region argument leads the query.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.CatchStats;

/// <summary>
/// REST calls for catch statistics, of an entity under api/{entity route}/{id}/catchstats and of
/// a map region under api/catchstats with the region box of the map helper. Filters and
/// highlights travel as query arguments (see <see cref="CatchStatsQuery"/>), enums as numbers.
/// </summary>
public class CatchStatsService : BaseRestApiService, ICatchStatsService
{
    /// <summary>
    /// Turns a MapRegion into the query text that every region call puts first.
    /// </summary>
    private readonly IMapHelper _mapHelper;

    public CatchStatsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService, IMapHelper mapHelper)
        : base(networking, restApiService, jsonService)
    {
        _mapHelper = mapHelper;
    }

    public Task<CatchStatsOverview> GetOverview(EntityType entityType, string entityId, CatchStatsDimension statsDimension, CatchStatsFilter filters, CancellationToken cancellationToken)
    {
        // The dimension goes first, then the filter arguments. A null filter leaves "dimension=N"
        // as the whole query.
        return Get<CatchStatsOverview>($"{EntityUrl(entityType, entityId)}/overview", new[] { $"dimension={(int)statsDimension}" }.Concat(CatchStatsQuery.FromFilter(filters)), cancellationToken);
    }

    public Task<CatchStatsOverview> GetRegionOverview(MapRegion mapRegion, CatchStatsDimension dimension, CatchStatsFilter filters, CancellationToken cancellationToken)
    {
        // The region argument leads, then the dimension, then the filters, e.g.
        // "api/catchstats/overview?{region}&dimension=2&fishSpeciesId=7".
        return Get<CatchStatsOverview>($"{RegionUrl}/overview", Region(mapRegion).Append($"dimension={(int)dimension}").Concat(CatchStatsQuery.FromFilter(filters)), cancellationToken);
    }

    public Task<CatchStatsCount> GetPostCount(EntityType entityType, string entityId, CatchStatsFilter filters, CancellationToken cancellationToken)
    {
        // With no filters the sequence is empty, and WithQuery returns the URL with no "?" at all.
        return Get<CatchStatsCount>($"{EntityUrl(entityType, entityId)}/count", CatchStatsQuery.FromFilter(filters), cancellationToken);
    }

    public Task<CatchStatsCount> GetRegionPostCount(MapRegion mapRegion, CatchStatsFilter filters, CancellationToken cancellationToken)
    {
        return Get<CatchStatsCount>($"{RegionUrl}/count", Region(mapRegion).Concat(CatchStatsQuery.FromFilter(filters)), cancellationToken);
    }

    public Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetStats(EntityType entityType, string entityId, int numberOfItems, string paginationToken,
        CatchStatsDimension statsDimension, CatchStatsOrderBy orderBy, CatchStatsFilter filters, CatchStatsHighlights highlights, CancellationToken cancellationToken)
    {
        // The entity is already in the path, so the query starts from an empty sequence, and
        // GetPage adds the rest.
        return GetPage(EntityUrl(entityType, entityId), Enumerable.Empty<string>(), numberOfItems, paginationToken, statsDimension, orderBy, filters, highlights, cancellationToken);
    }

    public Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetRegionStats(MapRegion mapRegion, int numberOfItems, string paginationToken,
        CatchStatsDimension statsDimension, CatchStatsOrderBy orderBy, CatchStatsFilter filters, CatchStatsHighlights highlights, CancellationToken cancellationToken)
    {
        // The region argument becomes the prefix of the query, so regional pages carry the box
        // ahead of the dimension and order.
        return GetPage(RegionUrl, Region(mapRegion), numberOfItems, paginationToken, statsDimension, orderBy, filters, highlights, cancellationToken);
    }

    /// <summary>
    /// Rebuilt on each access from the constant API base, so it always matches HttpConstants.
    /// </summary>
    private string RegionUrl => $"{HttpConstants.FA_GENERAL_API_URL}api/catchstats";

    private static string EntityUrl(EntityType entityType, string entityId) => $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString()}/{entityId}/catchstats";

    /// <summary>
    /// The helper's output goes in as a single argument, and WithQuery drops it if it is null or
    /// empty. The two extra parameters are passed as null.
    /// </summary>
    private IEnumerable<string> Region(MapRegion mapRegion) => new[] { _mapHelper.GetSettingsQueryString(mapRegion, null, null) };

    private async Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetPage(string url, IEnumerable<string> arguments, int numberOfItems, string paginationToken,
        CatchStatsDimension statsDimension, CatchStatsOrderBy orderBy, CatchStatsFilter filters, CatchStatsHighlights highlights, CancellationToken cancellationToken)
    {
        // The query order is the scope prefix, the dimension, the sort order, the filters and then
        // the highlights. The enums are sent as their integer values.
        var query = arguments
            .Append($"dimension={(int)statsDimension}")
            .Append($"orderBy={(int)orderBy}")
            .Concat(CatchStatsQuery.FromFilter(filters))
            .Concat(CatchStatsQuery.FromHighlights(highlights));

        // The page size and the previous page's token go along with the URL, and the second value
        // of the result carries the headers that hold the next token.
        var (stats, headers) = await _restApiService.GetPaginated<List<CatchStatsModel>>(WithQuery(url, query), numberOfItems, 0, paginationToken, null, true, cancellationToken);

        // A null body becomes an empty list, so callers can enumerate without a null check; the
        // token is still read from the headers.
        return (stats ?? new List<CatchStatsModel>(), headers.PaginationToken);
    }

    private async Task<T> Get<T>(string url, IEnumerable<string> arguments, CancellationToken cancellationToken)
    {
        // The response headers are discarded, because these calls have no paging.
        var (result, _) = await _restApiService.Get<T>(WithQuery(url, arguments), null, true, cancellationToken);

        return result;
    }

    private static string WithQuery(string url, IEnumerable<string> arguments)
    {
        // Enumerating the arguments here is what runs the lazy query iterators. Null and empty
        // entries are dropped, so ["", "a=1", null, "b=2"] gives "url?a=1&b=2".
        var query = string.Join("&", arguments.Where(a => !string.IsNullOrEmpty(a)));
        // When every argument is empty, the bare URL is returned, with no trailing "?".
        return string.IsNullOrEmpty(query) ? url : $"{url}?{query}";
    }
}
