/*
 * Creates the build strategy that matches a forecast condition type T.
 */
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

public interface IForecastDetailBuilderStrategyFactory
{
    IForecastBuilderStrategy<T> Create<T>() where T : IForecastCondition, new();
}
