using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a TideForecast from a forecast summary.
/// </summary>
public interface IForecastTideDetailBuilderStrategy : IForecastBuilderStrategy<TideForecast>
{
}
