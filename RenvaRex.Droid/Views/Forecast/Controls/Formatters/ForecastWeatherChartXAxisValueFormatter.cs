/*
 * Labels the weather chart x-axis by delegating both the Data list and each label request to a
 * shared weather value formatter.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Forecast;
using MikePhil.Charting.Formatter;
using MvvmCross;

namespace RenvaRex.Droid.Views.Forecast.Controls.Formatters
{
    public class ForecastWeatherChartXAxisValueFormatter : ForecastChartXAxisBaseValueFormatter<WeatherForecast>
    {
        /// <summary>
        /// Its preferences and log services are resolved from MvvmCross as the object is built, so
        /// both must already be registered.
        /// </summary>
        private ForecastWeatherValueFormatter _formatter = new ForecastWeatherValueFormatter(Mvx.IoCProvider.Resolve<IPreferences>(), Mvx.IoCProvider.Resolve<ILog>());

        public override IList<WeatherForecast> Data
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
