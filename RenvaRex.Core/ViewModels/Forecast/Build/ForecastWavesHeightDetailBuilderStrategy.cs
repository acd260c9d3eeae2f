/*
 * Fills a WavesForecast from a ForecastSummary. The "WavesHeight" series, picked through the
 * caller's dataLoader, gives the main value in the user's length unit and its time. Only if that
 * yields a measure are swell height, wave direction and wave period added. The same delegate picks
 * from each later series on its own, and a missing key or a null pick leaves that property
 * unchanged.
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
    public class ForecastWavesHeightDetailBuilderStrategy : IForecastWavesHeightDetailBuilderStrategy
    {
        private IPreferences _preferences;
        private IUnitConversionFactory _unitConversionFactory;

        public ForecastWavesHeightDetailBuilderStrategy(IPreferences preferences, IUnitConversionFactory unitConversionFactory)
        {
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        public void Build(WavesForecast forecast, ForecastSummary dto, Func<IList<Measure>, Measure> dataLoader)
        {
            var name = "";
            Measure measure = null;

            // Heights arrive in meters, and wave and swell heights are both converted into the
            // same preferred length unit.
            var converter = _unitConversionFactory.CreateLengthConverter();
            var lengthUnit = _preferences.UserPreferences.LengthUnit.Id;

            forecast.DataSource = dto.DataSources?.GetIfExists("WavesHeight");
            forecast.Coordinates = dto.Coordinates;

            /************************
             * Wave Height
             ***********************/
            if (dto.Data.ContainsKey("WavesHeight"))
            {
                name = "WavesHeight";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                { 
                    forecast.ConditionValue = measure.Value != null ? converter.ConvertFromMeters(lengthUnit, measure.Value.Value) : (double?)null;
                    forecast.ConditionValueText = measure.Value != null ? converter.GetString(lengthUnit, measure.Value.Value, 1) : Strings.Forecast_NoDataShort;
                    // The time uses the summary's hour offset, so -3 gives -03:00.
                    forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));
                }
            }

            // Without a wave height nothing else is filled, even if swell, direction or period
            // data exist.
            if (measure == null)
                return;

            if (dto.Data.ContainsKey("SwellHeight"))
            {
                name = "SwellHeight";
                var measures = dto.Data[name];
                // measure is reused for each later series; the gate above has already run, so a
                // null here only skips its own section.
                measure = dataLoader(measures);

                if (measure != null)
                {
                    var swellHeight = measure.Value;

                    forecast.SwellHeight = measure.Value != null ? converter.ConvertFromMeters(lengthUnit, measure.Value.Value) : (double?)null;
                    forecast.SwellHeightText = measure.Value != null ? converter.GetString(lengthUnit, measure.Value.Value, 1) : Strings.Forecast_NoDataShort;
                }
            }

            if (dto.Data.ContainsKey("WavesDirection"))
            {
                name = "WavesDirection";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                {
                    var direction = measure.Description;

                    // Direction is taken as text from Description, and a null or empty value
                    // becomes the no-data text.
                    forecast.WavesDirection = !string.IsNullOrEmpty(direction) ? direction : Strings.Forecast_NoDataShort;
                }
            }

            if (dto.Data.ContainsKey("WavesPeriod"))
            {
                name = "WavesPeriod";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                {
                    var period = measure.Value;

                    forecast.Period = period;
                    // The period is shown as the raw value in seconds with no unit conversion, so
                    // 8 gives "8s".
                    forecast.PeriodText = period != null ? $"{period.Value}s" : Strings.Forecast_NoDataShort;
                }
            }
        }
    }
}
