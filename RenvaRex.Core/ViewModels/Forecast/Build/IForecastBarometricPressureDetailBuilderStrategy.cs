using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

/// <summary>
/// Fills a BarometricPressureForecast from a forecast summary.
/// </summary>
public interface IForecastBarometricPressureDetailBuilderStrategy : IForecastBuilderStrategy<BarometricPressureForecast>
{
}
