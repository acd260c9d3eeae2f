/*
 * For bodies of water, fish species, locations and the local feed, one method answers whether to
 * use the cache for a coordinate and another stores that coordinate.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Utilities
{
	public interface ICacheUsageEvaluatorFromDistance
	{
		Task<bool> ShouldUseCacheForBodyOfWatersAsync(Coordinate location = null);

		Task<bool> ShouldUseCacheForFishSpeciesAsync(Coordinate location = null);

		Task<bool> ShouldUseCacheForLocationsAsync(Coordinate location = null);

		/// <summary>
		/// The local feed pair needs a coordinate and a radius, while the other kinds default the
		/// coordinate to null.
		/// </summary>
		Task<bool> ShouldUseCacheForLocalFeedAsync(Coordinate location, float radius);

		Task StoreCurrentCoordenatesForFishSpeciesAsync(Coordinate location = null);

		Task StoreCurrentCoordenatesForBodyOfWatersAsync(Coordinate location = null);

		Task StoreCurrentCoordenatesForLocationsAsync(Coordinate location = null);

		Task StoreCurrentCoordenatesForLocalFeedAsync(Coordinate location, float radius);
	}
}
