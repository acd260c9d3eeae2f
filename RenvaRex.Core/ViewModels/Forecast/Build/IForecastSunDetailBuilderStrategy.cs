using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a SunForecast from a forecast summary.
/// </summary>
public interface IForecastSunDetailBuilderStrategy : IForecastBuilderStrategy<SunForecast>
{
}
