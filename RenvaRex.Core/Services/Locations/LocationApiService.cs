/*
 * Asks a remote endpoint for the caller's location, worked out on the server. Only the Point is
 * returned, and the rest of the REST result is dropped.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services.Base;
using System;

namespace RenvaRex.Core.Services.Locations
{
	public class LocationApiService : BaseRestApiService, ILocationApiService
	{
		public LocationApiService(INetworking networking, IRestApiService restService, IJsonService jsonService)
			: base(networking, restService, jsonService)
		{
		}

		public async Task<Point> GetLocationFromServerAsync(System.Threading.CancellationToken cancellationToken = default)
		{
			var apiUrl = "https://general.angling-app.example/api/whereami";
			// The REST call returns a tuple. Item1 holds the deserialized Point.
			var result = await _restApiService.Get<Point>(apiUrl, null, true, cancellationToken);
			return result.Item1;
		}
	}
}
