/*
 * Builds one condition type T from a ForecastSummary, using dataLoader to pick one Measure out of
 * a list.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.ViewModels.Forecast.Build;

public interface IForecastBuilderStrategy<T> where T : IForecastCondition
{
    void Build(T forecast, ForecastSummary dto, Func<IList<Measure>, Measure> dataLoader);
}
