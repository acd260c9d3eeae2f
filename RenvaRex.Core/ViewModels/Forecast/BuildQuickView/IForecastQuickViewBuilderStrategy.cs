/*
 * Builds one forecast card view model from a ForecastSummary for the selected date.
 */
using System;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView;

public interface IForecastQuickViewBuilderStrategy
{
    IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate);
}
