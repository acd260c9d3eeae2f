using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Searches map locations by text, near the user and inside the visible region.
    /// </summary>
    public interface ILocationsSearchService
    {
        /// <summary>
        /// Returns the page and the token of the next one. searchToken is the one the previous
        /// answer carried (JResponse.SearchToken), so the server can continue the same search.
        /// </summary>
        Task<(JResponse<MapSearchResult>, string)> Search(string searchTerm, string tag, MapRegion mapRegion, Coordinate myLocation, string userId,
            int numberOfItems, string paginationToken, string searchToken, CancellationToken cancellationToken);
    }
}
