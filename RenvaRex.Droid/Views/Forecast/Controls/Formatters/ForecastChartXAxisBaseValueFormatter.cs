/*
 * Shared base for the x-axis label formatters: a chart ValueFormatter that also carries a settable
 * list of forecast conditions, whose storage each subclass supplies.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using MikePhil.Charting.Formatter;
using MvvmCross;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Forecast;

namespace RenvaRex.Droid.Views.Forecast.Controls.Formatters
{
    public abstract class ForecastChartXAxisBaseValueFormatter<T> : ValueFormatter where T : IForecastCondition
    {
        public abstract IList<T> Data { get; set; }
    }
}
