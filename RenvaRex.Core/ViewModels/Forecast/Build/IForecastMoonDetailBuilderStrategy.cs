using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a MoonForecast from a forecast summary.
/// </summary>
public interface IForecastMoonDetailBuilderStrategy : IForecastBuilderStrategy<MoonForecast>
{
}
