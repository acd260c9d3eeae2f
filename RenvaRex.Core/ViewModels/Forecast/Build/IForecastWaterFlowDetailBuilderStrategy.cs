using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a WaterFlowForecast from a forecast summary.
/// </summary>
public interface IForecastWaterFlowDetailBuilderStrategy : IForecastBuilderStrategy<WaterFlowForecast>
{
}
