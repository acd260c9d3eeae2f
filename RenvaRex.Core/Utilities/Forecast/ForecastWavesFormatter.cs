/*
 * Builds the multi-line chart label for one hour of waves forecast: the wave direction, the period
 * text, the swell height text and then the time label from HourValueFormatter. The float axis
 * value is truncated to an hour and matched against Data. On any exception it logs the exception
 * and returns an empty string.
 */
using System;
using System.Linq;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Forecast
{
    public class ForecastWavesFormatter : HourValueFormatter<Models.Forecast.WavesForecast>
    {
        public ForecastWavesFormatter(IPreferences preferences, ILog log) : base(preferences, log)
        {
        }

        public string GetFormattedValue(float value)
        {
            try
            {
                if (Data == null)
                    return value.ToString();

                // The (int) cast truncates, so 6.8 selects the 6:00 entry.
                var selectedIndex = Data.SingleOrDefault(c => c.DateTime.Hour == (int)value);
                if (selectedIndex == null)
                    return "";

                var timelineTime = base.GetFormattedValue(value);

                var result = $"{selectedIndex.WavesDirection}\n{selectedIndex.PeriodText}\n{selectedIndex.SwellHeightText}\n{timelineTime}";

                return result;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return "";
            }
        }
    }
}
