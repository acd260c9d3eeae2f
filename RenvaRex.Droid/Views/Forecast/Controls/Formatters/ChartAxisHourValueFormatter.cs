/*
 * Exposes a shared hour formatter as a chart axis formatter for any forecast condition type T,
 * forwarding the Data list and each label request to it without keeping its own copy.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using MikePhil.Charting.Formatter;
using MvvmCross;

namespace RenvaRex.Droid.Views.Forecast.Controls.Formatters
{
    public class ChartAxisHourValueFormatter<T> : ForecastChartXAxisBaseValueFormatter<T> where T : class, IForecastCondition
    {
        /// <summary>
        /// IPreferences and ILog are resolved from MvvmCross when the instance is built.
        /// </summary>
        private Core.Utilities.Forecast.HourValueFormatter<T> _hourValueFormatter = new Core.Utilities.Forecast.HourValueFormatter<T>(Mvx.IoCProvider.Resolve<IPreferences>(), Mvx.IoCProvider.Resolve<ILog>());

        public override IList<T> Data
        {
            get => _hourValueFormatter.Data;
            set => _hourValueFormatter.Data = value;
        }

        public override string GetFormattedValue(float value)
        {
            return _hourValueFormatter.GetFormattedValue(value);
        }
    }
}
