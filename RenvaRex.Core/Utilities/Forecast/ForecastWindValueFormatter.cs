/*
 * Builds the chart label for one hour of wind forecast: the wind direction, the gust speed with at
 * most one decimal, then the base time label.
 */
using System;
using System.Linq;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Forecast
{
    public class ForecastWindValueFormatter : HourValueFormatter<Models.Forecast.WindForecast>
    {
        public ForecastWindValueFormatter(IPreferences preferences, ILog log) : base(preferences, log)
        {
        }

        public string GetFormattedValue(float value)
        {
            try
            {
                if (Data == null)
                    return value.ToString();

                // The (int) cast truncates, so 14.9 selects the 14:00 entry. If two entries share
                // that hour, SingleOrDefault throws and the catch returns an empty string.
                var selectedIndex = Data.SingleOrDefault(c => c.DateTime.Hour == (int)value);
                if (selectedIndex == null)
                    return "";

                var timelineTime = base.GetFormattedValue(value);

                return $"{selectedIndex.WindDirection}\n{selectedIndex.GustSpeed:0.#}\n{timelineTime}";
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return "";
            }
        }
    }
}
