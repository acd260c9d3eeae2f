/*
 * Labels the wind chart x-axis by handing the Data list and each label request to a shared wind
 * value formatter.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Forecast;
using MikePhil.Charting.Formatter;
using MvvmCross;

namespace RenvaRex.Droid.Views.Forecast.Controls.Formatters
{
    public class ForecastWindChartXAxisValueFormatter : ForecastChartXAxisBaseValueFormatter<WindForecast>
    {
        /// <summary>
        /// Created with services resolved from MvvmCross as the object is built, so IPreferences
        /// and ILog must already be registered.
        /// </summary>
        private ForecastWindValueFormatter _formatter = new ForecastWindValueFormatter(Mvx.IoCProvider.Resolve<IPreferences>(), Mvx.IoCProvider.Resolve<ILog>());

        public override IList<WindForecast> Data
        {
            get => _formatter.Data;
            set => _formatter.Data = value;
        }

        public override string GetFormattedValue(float value)
        {
            return _formatter.GetFormattedValue(value);
        }
    }
}
