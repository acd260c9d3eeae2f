/*
 * Fills a BarometricPressureForecast from the "AirPresure" series of a ForecastSummary. The
 * caller's dataLoader picks one measure, and its millibar value is converted into the user's
 * preferred pressure unit for both the number and the display text. The entry right after it in
 * the series sets a rise-or-fall indicator, and its date becomes the forecast time in the
 * summary's offset. Data source and coordinates are copied even when the series is absent.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastBarometricPressureDetailBuilderStrategy : IForecastBarometricPressureDetailBuilderStrategy
    {
        private IPreferences _preferences;
        private IUnitConversionFactory _unitConversionFactory;

        public ForecastBarometricPressureDetailBuilderStrategy(IPreferences preferences, IUnitConversionFactory unitConversionFactory)
        {
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        public void Build(BarometricPressureForecast forecast, ForecastSummary dto, Func<IList<Measure>, Measure> dataLoader)
        {
            var name = "";
            forecast.DataSource = dto.DataSources?.GetIfExists("AirPresure");
            forecast.Coordinates = dto.Coordinates;

            if (dto.Data.ContainsKey("AirPresure"))
            {
                var converter = _unitConversionFactory.CreateAirPressureConverter();
                var airPressureUnit = _preferences.UserPreferences.AirPressureUnit.Id;

                name = "AirPresure";
                var measures = dto.Data[name];;
                // The delegate decides which entry of the series applies; a null result leaves
                // value, text, indicator and time untouched.
                var measure = dataLoader(measures);

                if (measure != null)
                {
                    forecast.ConditionValue = measure.Value != null ? converter.ConvertFromMilibar(airPressureUnit, measure.Value.Value) : (double?)null;
                    forecast.ConditionValueText = measure.Value != null ? converter.GetString(airPressureUnit, measure.Value.Value) : Strings.Forecast_NoDataShort;

                    var indexOfSource = measures.IndexOf(measure);
                    // Only a measure with a successor gets a trend; the last entry of the series
                    // keeps whatever indicator the forecast already had.
                    if (indexOfSource < measures.Count - 1)
                    {
                        var nextMeasure = measures[indexOfSource + 1];
                        var nextConditionValue = nextMeasure.Value != null ? converter.ConvertFromMilibar(airPressureUnit, nextMeasure.Value.Value) : (double?)null;
                        
                        // A fall to the next value gives "dropred" and a rise gives "dropgreen",
                        // so 1013 followed by 1009 is a fall; equal values, or a null on either
                        // side (lifted comparisons are false), set nothing.
                        if (nextConditionValue != null && forecast.ConditionValue > nextConditionValue)
                            forecast.ConditionIndicator = "dropred";
                        else if (nextConditionValue != null && forecast.ConditionValue < nextConditionValue)
                            forecast.ConditionIndicator = "dropgreen";
                    }

                    // dto.DateTimeOffset is read as hours from UTC, so 5.5 yields +05:30; Date
                    // must be non-null here.
                    forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));
                }
            }
        }
    }
}
