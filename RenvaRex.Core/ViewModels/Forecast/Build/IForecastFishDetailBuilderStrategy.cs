using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a FishForecast from a forecast summary.
/// </summary>
public interface IForecastFishDetailBuilderStrategy : IForecastBuilderStrategy<FishForecast>
{
}
