/*
 * Fetches weather and river-gauge data from the weather API through the inherited RestApiService
 * and returns only the deserialized response bodies. GetWeatherAsync builds its query string with
 * fixed en-us formatting so it does not depend on the device culture.
 */
using System;
using System.Threading.Tasks;

using RenvaRex.Core;
using RenvaRex.Core.Models.Weather;
using RenvaRex.Core.Services.Base;
using System.Web;
using System.Globalization;
using System.Net;
using System.Threading;

namespace RenvaRex.Core.Services
{
    public class WeatherService : BaseRestApiService, IWeatherService
    {
        public WeatherService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
    : base(networking, restApiService, jsonService)
        {
        }

        public async Task<WeatherResponse> GetWeatherAsync(double latitude, double longitude, DateTime dateStamp, CancellationToken cancellationToken)
        {
            CultureInfo culture = new CultureInfo("en-us");        
            // The en-us culture keeps a '.' decimal separator, so 45.5 is sent as "45.5" even on a
            // device whose culture writes "45,5". The date is also formatted in en-us and then
            // URL-encoded, because that text contains spaces and other characters not allowed in a
            // query value.
            string url = String.Format(culture, "{0}api/weather?latitude={1}&longitude={2}&localTime={3}", HttpConstants.FA_WEATHER_API_URL, latitude, longitude, WebUtility.UrlEncode(dateStamp.ToString(new CultureInfo("en-us"))));

            var response = await RestApiService.Get<WeatherResponse>(url, ignoreNoAuth: true, cancellationToken: cancellationToken);

            return response.Item1;
        }

        public async Task<GaugeLevels> GetGaugeLastValues(string id, CancellationToken cancellationToken)
        {
            // Requests the most recent readings for the gauge with the given id; the response
            // headers are ignored.
            var resource = $"{HttpConstants.FA_WEATHER_API_URL}api/gauges/{id}/last";
            
            var response = await RestApiService.Get<GaugeLevels>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken);

            return response.Item1;
        }
    }
}
