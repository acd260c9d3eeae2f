/*
 * Fills a `WeatherForecast` from the per-key measure lists in a `ForecastSummary`, taking one
 * measure per key through the caller's `dataLoader`. Air temperature is read first and gates
 * everything else: without an air-temperature measure, the method stops with only the data source
 * and coordinates set. Temperatures and pressure are converted into the units chosen in user
 * preferences, and their display text comes from the same converters. Precipitation and humidity
 * arrive as fractions and are shown as percentages.
 */
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastWeatherDetailBuilderStrategy : IForecastWeatherDetailBuilderStrategy
    {

        private IForecastHelper _forecastHelper;
        private IPreferences _preferences;
        private IUnitConversionFactory _unitConversionFactory;

        public ForecastWeatherDetailBuilderStrategy(
            IForecastHelper forecastHelper,
             IPreferences preferences,
               IUnitConversionFactory unitConversionFactory)
        {
            _forecastHelper = forecastHelper;
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        /// <summary>
        /// `dataLoader` decides which measure of each list is used, for example the one nearest now
        /// or the one for a given hour. It may return null, which leaves that field untouched.
        /// </summary>
        public void Build(WeatherForecast forecast, ForecastSummary dto, Func<IList<Measure>, Measure?> dataLoader)
        {
            string keyName = "";
            Measure? measure = null;
            var temperatureConverter = _unitConversionFactory.CreateTemperatureConverter();
            var temperatureUnit = _preferences.UserPreferences.TemperatureUnit.Id;
            forecast.DataSource = dto.DataSources?.GetIfExists("AirTemperature");
            forecast.Coordinates = dto.Coordinates;

            //air temp
            if (dto.Data.ContainsKey("AirTemperature"))
            {
                keyName = "AirTemperature";
                var measureInfo = dto.Data[keyName];
                measure = dataLoader(measureInfo);
                if (measure != null)
                {
                    double? value = measure.Value;
                    forecast.ConditionValue = value == null ? null : temperatureConverter.ConvertFromCelcious(temperatureUnit, value.Value);
                    forecast.ConditionValueText = value != null ? temperatureConverter.GetString(temperatureUnit, value.Value) : Strings.Forecast_NoDataShort;
                    forecast.DateTime = new DateTimeOffset(measure.Date!.Value, TimeSpan.FromHours(dto.DateTimeOffset));
                }
            }

            // A missing air-temperature measure (key absent or loader returned null) ends the
            // build here. The weather condition indicator below depends on the `DateTime` set
            // above.
            if (measure == null)
            {
                return;
            }

            //water temp
            if (dto.Data.ContainsKey("WaterTemperature"))
            {
                keyName = "WaterTemperature";
                var measureInfo = dto.Data[keyName];
                measure = dataLoader(measureInfo);
                if (measure != null)
                {
                    double? value = measure.Value;
                    forecast.WaterTemperature = value == null ? null : temperatureConverter.ConvertFromCelcious(temperatureUnit, value.Value);
                    // Unlike air temperature, a missing water value shows empty text rather than
                    // the no-data string.
                    forecast.WaterTemperatureText = value != null ? temperatureConverter.GetString(temperatureUnit, value.Value) : "";
                }
            }


            //condition
            if (dto.Data.ContainsKey("Weather"))
            {
                keyName = "Weather";
                var measureInfo = dto.Data[keyName];
                measure = dataLoader(measureInfo);
                if (measure != null)
                {
                    var text = measure.Description;
                    forecast.ConditionText = text;
                    if (measure.Value.HasValue)
                    {
                        // The indicator depends on both the condition code and the hour of
                        // `forecast.DateTime`, so it must run after the air-temperature step.
                        forecast.ConditionIndicator = _forecastHelper.GetWeatherForecastConditionIndicator(measure.Value.Value, forecast.DateTime.Hour);
                        forecast.ConditionText = measure.Description;
                    }


                }


            }

            //precipitation
            if (dto.Data.ContainsKey("Precipitation"))
            {
                keyName = "Precipitation";
                var measureInfo = dto.Data[keyName];
                measure = dataLoader(measureInfo);
                if (measure != null)
                {
                    // The value is treated as a fraction; for example, 0.5 is shown as "50%".
                    double? value = dataLoader(measureInfo)?.Value;
                    forecast.Precipitation = value != null ? value : null;
                    forecast.PrecipitationText = value != null ? $"{value * 100}%" : "";
                }

            }

            //humidity
            if (dto.Data.ContainsKey("Humidity"))
            {
                keyName = "Humidity";
                var measureList = dto.Data[keyName];
                measure = dataLoader(measureList);
                if (measure != null)
                {
                    double? value = measure.Value;
                    forecast.Humidity = value != null ? value : null;
                    // The cast truncates the percentage, so 0.876 becomes 87.6 and displays as
                    // "87%".
                    forecast.HumidityText = value != null ? $"{(int)(value * 100)}%" : "";
                }
            }

            //air pressure
            if (dto.Data.ContainsKey("AirPresure"))
            {
                keyName = "AirPresure";
                var measureInfo = dto.Data[keyName];
                var airPressureUnit = _preferences.UserPreferences.AirPressureUnit.Id;
                var airPressureConverter = _unitConversionFactory.CreateAirPressureConverter();
                measure = dataLoader(measureInfo);
                if (measure != null)
                {
                    var value = measure.Value;
                    // Pressure arrives in millibar and is converted into the preferred
                    // air-pressure unit. A null value keeps the no-data text.
                    forecast.Pressure = value == null ? null : airPressureConverter.ConvertFromMilibar(airPressureUnit, value.Value);
                    forecast.PressureText = value != null ? airPressureConverter.GetString(airPressureUnit, value.Value) : Strings.Forecast_NoDataShort;
                }
            }


        }

    }
}
