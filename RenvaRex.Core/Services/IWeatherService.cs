/*
 * Fetches weather for a latitude, longitude and date stamp, and the latest gauge level values by
 * gauge id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Weather;

namespace RenvaRex.Core.Services;

public interface IWeatherService
{
    Task<WeatherResponse> GetWeatherAsync(double latitude, double longitude, DateTime dateStamp, CancellationToken cancellationToken);

    Task<GaugeLevels> GetGaugeLastValues(string id, CancellationToken cancellationToken);
}
