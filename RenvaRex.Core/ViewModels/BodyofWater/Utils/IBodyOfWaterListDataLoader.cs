/*
 * Loads body-of-water data page by page, either by search term near a location or within a map
 * region filtered by fish species. Each load returns its items together with a second string value
 * and can be canceled.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.BodyofWater.Utils;

public interface IBodyOfWaterListDataLoader
{
    /// <summary>
    /// Takes a page size and a pagination token along with the search term and location.
    /// </summary>
    Task<(IList<BodyOfWaterSummaryModel>, string)> Search(
        string searchTerm,
        Coordinate location,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);

    /// <summary>
    /// Updates the follow state stored for an id.
    /// </summary>
    Task TryUpdateFollowStatus(string id, bool isFollowing);

    Task<(IList<BodyOfWaterMapItemDetail>, string)> GetBodyOfWaterByBoundingBox(
        MapRegion mapRegion,
        Coordinate myLocation,
        IList<string> fishSpecies,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);
}
