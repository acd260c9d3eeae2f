using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a WeatherForecast from a forecast summary.
/// </summary>
public interface IForecastWeatherDetailBuilderStrategy : IForecastBuilderStrategy<WeatherForecast>
{
}
