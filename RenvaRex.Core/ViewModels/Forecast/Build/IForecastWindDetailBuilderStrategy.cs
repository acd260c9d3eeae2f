using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a WindForecast from a forecast summary.
/// </summary>
public interface IForecastWindDetailBuilderStrategy : IForecastBuilderStrategy<WindForecast>
{
}
