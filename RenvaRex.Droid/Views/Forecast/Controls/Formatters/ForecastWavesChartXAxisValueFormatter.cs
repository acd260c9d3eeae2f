/*
 * Labels the waves chart x-axis by delegating to a shared waves formatter, which holds the Data
 * list the labels are built from.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Forecast;
using MikePhil.Charting.Formatter;
using MvvmCross;

namespace RenvaRex.Droid.Views.Forecast.Controls.Formatters
{
    public class ForecastWavesChartXAxisValueFormatter : ForecastChartXAxisBaseValueFormatter<WavesForecast>
    {
        /// <summary>
        /// Its preferences and log services come from the MvvmCross container at construction, so
        /// both must be registered first.
        /// </summary>
        private ForecastWavesFormatter _formatter = new ForecastWavesFormatter(Mvx.IoCProvider.Resolve<IPreferences>(), Mvx.IoCProvider.Resolve<ILog>());

        public override IList<WavesForecast> Data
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
