/*
 * Declares map discovery queries over a MapRegion with MapDataSettings: one count call and eight
 * paged list calls, for posts, waters, fish species, anglers, buoys, gauges, access points and
 * underwater structures. Every list call takes the same parameters: region, settings, a target
 * Coordinate, a DiscoverSort, numberOfItems and a paginationToken. Each returns its own item type
 * paired with a Pagination string, so adding a category means repeating this same signature.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.Services.Maps;

public interface IDiscoveryService
{
    /// <summary>
    /// Counting takes three separate EntityType exclusion sequences, named for posts, ap and uws,
    /// so each of those filters is passed independently; the parameters are plain IEnumerable
    /// values despite their Dictionary suffix.
    /// </summary>
    Task<DiscoverItemCount> GetCounts(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        IEnumerable<EntityType> postsLocalExcudedTypesDictionary,
        IEnumerable<EntityType> apLocalExcudedTypesDictionary,
        IEnumerable<EntityType> uwsLocalExcudedTypesDictionary,
        CancellationToken cancellationToken);

    /// <summary>
    /// The first tuple element has no name, so callers reach it as Item1 or by deconstruction,
    /// while the second is named Pagination.
    /// </summary>
    Task<(IEnumerable<PostDiscoveryItem>, string Pagination)> GetPosts(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    Task<(IEnumerable<BodyOfWaterDiscoveryItem>, string Pagination)> GetWaters(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    Task<(IEnumerable<SpeciesDiscoveryItem>, string Pagination)> GetFishSpecies(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    Task<(IEnumerable<AnglerDiscoveryItem>, string Pagination)> GetAnglers(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    Task<(IEnumerable<BuoyDiscoveryItem>, string Pagination)> GetBuoys(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    Task<(IEnumerable<GaugeDiscoveryItem>, string Pagination)> GetGauges(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    Task<(IEnumerable<AccessPointDiscoveryItem>, string Pagination)> GetAccessPoints(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    /// <summary>
    /// The underwater structure query has the same shape as the others, and its results depend on
    /// the same mapRegion and targetLocation pair.
    /// </summary>
    Task<(IEnumerable<UnderwaterStructureDiscoveryItem>, string Pagination)> GetUnderwaterStructures(
        MapRegion mapRegion,
        MapDataSettings mapDataSettings,
        Coordinate targetLocation,
        DiscoverSort sort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);
}
