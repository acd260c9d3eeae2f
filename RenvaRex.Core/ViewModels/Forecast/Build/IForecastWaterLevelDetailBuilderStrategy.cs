using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a WaterLevelForecast from a forecast summary.
/// </summary>
public interface IForecastWaterLevelDetailBuilderStrategy : IForecastBuilderStrategy<WaterLevelForecast>
{
}
