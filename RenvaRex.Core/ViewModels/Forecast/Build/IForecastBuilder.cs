/*
 * Fills forecast conditions from a ForecastSummary, either hourly or daily, and the new()
 * constraint lets the builder create T.
 */
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

public interface IForecastBuilder
{
    void BuildHourly<T>(IForecastConditionHourly<T> forecast, ForecastSummary dto) where T : IForecastCondition, new();
    void BuildDaily<T>(T forecast, ForecastSummary dto) where T : IForecastCondition, new();
}
