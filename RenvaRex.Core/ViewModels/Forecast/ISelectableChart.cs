/*
 * A chart that raises ForecastConditionSelected and takes selections through
 * OnForecastConditionSelected.
 */
using System;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast;

public interface ISelectableChart
{
    event Action<IForecastCondition> ForecastConditionSelected;
    void OnForecastConditionSelected(IForecastCondition forecastCondition);
}
