/*
 * Requests the forecast summary for one coordinate and calendar day from the weather API. It
 * returns the deserialized summary and drops the rest of the response tuple.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.Forecast
{
    public class ForecastService : BaseRestApiService, IForecastService
    {
        public ForecastService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService)
        {
        }

        public async Task<ForecastSummary> GetForecastSummaryAsync(Coordinate coordinates, DateTime date, CancellationToken cancellationToken)
        {
            // Invariant formatting keeps '.' as the decimal separator whatever the device culture.
            var url = string.Format(CultureInfo.InvariantCulture, "{0}api/forecast?latitude={1}&longitude={2}&date={3:yyyy-MM-dd}",
                HttpConstants.FA_WEATHER_API_URL, coordinates.Latitude, coordinates.Longitude, date);

            // ignoreNoAuth and the token are passed by name, leaving the other Get parameters at
            // their defaults.
            var response = await RestApiService.Get<ForecastSummary>(url, ignoreNoAuth: true, cancellationToken: cancellationToken);

            // Item1 is the payload; the second tuple element is not used here, and the summary may
            // be null.
            return response.Item1;
        }
    }
}
