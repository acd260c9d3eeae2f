using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Cached lists are tied to the place they were loaded for: they stay usable while the user is
	/// within MaxDistanceInMeters of that place (for the local feed, also with the same radius).
	/// Without a location, or before anything was stored, the cache is not used. The places are
	/// kept for the running app only, like the caches they judge.
	/// </summary>
	public class CacheUsageEvaluatorFromDistance : ICacheUsageEvaluatorFromDistance
	{
		public const double MaxDistanceInMeters = 5000;

		private const double EarthRadiusInMeters = 6371000;

		private readonly object _lock = new object();
		private readonly Dictionary<string, (Coordinate Location, float Radius)> _stored = new Dictionary<string, (Coordinate, float)>();

		public Task<bool> ShouldUseCacheForBodyOfWatersAsync(Coordinate location = null) => Task.FromResult(ShouldUse("bodiesofwater", location, 0));

		public Task<bool> ShouldUseCacheForFishSpeciesAsync(Coordinate location = null) => Task.FromResult(ShouldUse("fishspecies", location, 0));

		public Task<bool> ShouldUseCacheForLocationsAsync(Coordinate location = null) => Task.FromResult(ShouldUse("locations", location, 0));

		public Task<bool> ShouldUseCacheForLocalFeedAsync(Coordinate location, float radius) => Task.FromResult(ShouldUse("localfeed", location, radius));

		public Task StoreCurrentCoordenatesForFishSpeciesAsync(Coordinate location = null) => Store("fishspecies", location, 0);

		public Task StoreCurrentCoordenatesForBodyOfWatersAsync(Coordinate location = null) => Store("bodiesofwater", location, 0);

		public Task StoreCurrentCoordenatesForLocationsAsync(Coordinate location = null) => Store("locations", location, 0);

		public Task StoreCurrentCoordenatesForLocalFeedAsync(Coordinate location, float radius) => Store("localfeed", location, radius);

		private bool ShouldUse(string key, Coordinate location, float radius)
		{
			if (location == null)
				return false;

			lock (_lock)
			{
				if (!_stored.TryGetValue(key, out var stored) || stored.Location == null)
					return false;

				return stored.Radius == radius && DistanceInMeters(stored.Location, location) <= MaxDistanceInMeters;
			}
		}

		private Task Store(string key, Coordinate location, float radius)
		{
			lock (_lock)
				_stored[key] = (location == null ? null : new Coordinate(location.Latitude, location.Longitude), radius);

			return Task.CompletedTask;
		}

		/// <summary>
		/// Great-circle distance on a spherical earth (haversine).
		/// </summary>
		private static double DistanceInMeters(Coordinate from, Coordinate to)
		{
			var dLat = ToRadians(to.Latitude - from.Latitude);
			var dLon = ToRadians(to.Longitude - from.Longitude);
			var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
				+ Math.Cos(ToRadians(from.Latitude)) * Math.Cos(ToRadians(to.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			return 2 * EarthRadiusInMeters * Math.Asin(Math.Min(1, Math.Sqrt(a)));
		}

		private static double ToRadians(double degrees) => degrees * Math.PI / 180;
	}
}
