/*
 * Fills a WindForecast from a ForecastSummary. The "WindSpeed" series gives the main value and its
 * time; only if a speed measure was picked are gust speed and wind direction added. Speeds arrive
 * in kilometers per hour and are converted into the user's preferred speed unit for both the
 * number and the text. The caller's dataLoader decides which entry of each series applies.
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
    public class ForecastWindDetailBuilderStrategy : IForecastWindDetailBuilderStrategy
    {
        private IPreferences _preferences;
        private IUnitConversionFactory _unitConversionFactory;

        public ForecastWindDetailBuilderStrategy(IPreferences preferences, IUnitConversionFactory unitConversionFactory)
        {
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        public void Build(WindForecast forecast, ForecastSummary dto, Func<IList<Measure>, Measure> dataLoader)
        {
            var name = "";
            Measure measure = null;

            forecast.DataSource = dto.DataSources?.GetIfExists("WindSpeed");
            forecast.Coordinates = dto.Coordinates;

            /************************
             * Wind Speed
             ***********************/
            if (dto.Data.ContainsKey("WindSpeed"))
            {
                // The converter and unit are fetched inside each section that needs them, so the
                // direction section, which converts nothing, uses neither.
                var converter = _unitConversionFactory.CreateSpeedConverter();
                var speedUnit = _preferences.UserPreferences.SpeedUnit.Id;

                name = "WindSpeed";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                {
                    forecast.ConditionValue = measure.Value != null ? converter.ConvertFromKilometersPerHour(speedUnit, measure.Value.Value) : (double?)null;
                    forecast.ConditionValueText = measure.Value != null ? converter.GetString(speedUnit, measure.Value.Value) : Strings.Forecast_NoDataShort;
                    forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));
                }
            }

            // With no speed measure, no gust or direction is filled and forecast.DateTime keeps
            // its previous value.
            if (measure == null)
                return;

            /************************
             * Wind Gust
             ***********************/

            if (dto.Data.ContainsKey("Gust"))
            {
                var converter = _unitConversionFactory.CreateSpeedConverter();
                var speedUnit = _preferences.UserPreferences.SpeedUnit.Id;

                name = "Gust";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                {
                    // Gust is converted exactly like the main speed; a null Value leaves GustSpeed
                    // null and shows the no-data text.
                    forecast.GustSpeed = measure.Value != null ? converter.ConvertFromKilometersPerHour(speedUnit, measure.Value.Value) : (double?)null;
                    forecast.GustSpeedText = measure.Value != null ? converter.GetString(speedUnit, measure.Value.Value) : Strings.Forecast_NoDataShort;
                }
            }

            if (dto.Data.ContainsKey("WindDirection"))
            {
                name = "WindDirection";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                {
                    // Direction is the Description of the entry dataLoader picks from the series,
                    // stored as given with no no-data fallback, so it can be null.
                    var height = dataLoader(measures)?.Description;

                    forecast.WindDirection = height;
                }
            }
        }
    }
}
