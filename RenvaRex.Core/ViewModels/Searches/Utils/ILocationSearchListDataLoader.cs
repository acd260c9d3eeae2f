/*
 * Contract for loading one page of location search results.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public interface ILocationSearchListDataLoader
{
    /// <summary>
    /// Takes a search term, tag, map region, the myLocation coordinate and a pagination token, and
    /// returns the MapSearchResult together with a pagination token.
    /// </summary>
    Task<(MapSearchResult, string paginationToken)> Search(
        string searchTerm,
        string tag,
        MapRegion mapRegion,
        Coordinate myLocation,
        string paginationToken,
        CancellationToken cancellationToken);
}
