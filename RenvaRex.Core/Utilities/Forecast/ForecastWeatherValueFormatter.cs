/*
 * Builds the chart label for one hour of weather forecast by stacking optional rows above the time
 * label: condition icon text, precipitation, humidity and pressure. The Data setter decides which
 * rows appear once for each data set, not for each hour, and GetFormattedValue reads those flags
 * when it assembles each label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Forecast
{
    public class ForecastWeatherValueFormatter : HourValueFormatter<Models.Forecast.WeatherForecast>
    {
        private IconedTextDictionary _iconedTextDictionary = new IconedTextDictionary();
        private bool _showConditionIndicatorRow;
        private bool _showPrecipitationRow;
        private bool _showHumidityRow;
        private bool _showPressureRow;
        IList<Models.Forecast.WeatherForecast> _data;

        public ForecastWeatherValueFormatter(IPreferences preferences, ILog log) : base(preferences, log)
        {
        }

        /// <summary>
        /// Because this overrides the virtual Data, the base class's time lookup also reads _data,
        /// so both lookups use the same list.
        /// </summary>
        public override IList<Models.Forecast.WeatherForecast> Data
        {
            get { return _data; }
            set
            {
                _data = value;
                if (_data != null)
                {
                    // A row is shown for every hour if any hour has a non-empty value, so an hour
                    // without that value still gets an empty line and all labels keep the same row
                    // count. Assigning null keeps the flags from the previous list.
                    _showConditionIndicatorRow = _data.Any(i => !string.IsNullOrEmpty(i.ConditionIndicator));
                    _showPrecipitationRow = _data.Any(i => !string.IsNullOrEmpty(i.PrecipitationText));
                    _showHumidityRow = _data.Any(i => !string.IsNullOrEmpty(i.HumidityText));
                    _showPressureRow = _data.Any(i => !string.IsNullOrEmpty(i.PressureText));
                }
            }
        }

        public string GetFormattedValue(float value)
        {
            try
            {
                if (Data == null)
                    return value.ToString();

                var selectedIndex = Data.SingleOrDefault(c => c.DateTime.Hour == (int)value);
                if (selectedIndex == null)
                    return "";

                var timelineTime = base.GetFormattedValue(value);

                // This falls back to an empty string when there is no indicator or the dictionary
                // has no entry for it.
                var conditionIconedText = (selectedIndex?.ConditionIndicator != null && _iconedTextDictionary.ContainsKey(selectedIndex?.ConditionIndicator)) ? _iconedTextDictionary[selectedIndex?.ConditionIndicator].ToString() : string.Empty;

                var result = "";
                // This holds the separator for the next row and stays empty until a row is
                // written, so the label never starts with a newline. With no optional rows, the
                // result is just the time.
                var newLineCondition = "";
                if (_showConditionIndicatorRow)
                {
                    result += conditionIconedText;
                    newLineCondition = "\n";
                }

                if (_showPrecipitationRow)
                {
                    result += newLineCondition + selectedIndex.PrecipitationText;
                    newLineCondition = "\n";
                }

                if (_showHumidityRow)
                {
                    result += newLineCondition + selectedIndex.HumidityText;
                    newLineCondition = "\n";
                }

                if (_showPressureRow)
                {
                    // Prints the numeric Pressure with at most one decimal, e.g. 1013.0 becomes
                    // 1013.
                    result += $"{newLineCondition}{selectedIndex.Pressure:0.#}";
                    newLineCondition = "\n";
                }

                result += newLineCondition + timelineTime;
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
