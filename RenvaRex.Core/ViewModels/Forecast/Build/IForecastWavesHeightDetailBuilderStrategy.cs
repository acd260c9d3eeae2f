using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a WavesForecast from a forecast summary.
/// </summary>
public interface IForecastWavesHeightDetailBuilderStrategy : IForecastBuilderStrategy<WavesForecast>
{
}
