/*
 * Builds the weather quick-view card from a forecast summary. It takes the measures closest to the
 * location's current time from three series: air temperature, humidity and weather. The weather
 * measure supplies the card's value, indicator and time. Temperature and humidity supply only the
 * text. The card's status comes from the air temperature entry, and an Error status leaves the
 * card with only its status and data source.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView;

public class ForecastWeatherQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
{
    private IUnitConversionFactory _unitConversionFactory;
    private IForecastHelper _forecastHelper;
    private IPreferences _preferences;

    public ForecastWeatherQuickViewBuilderStrategy(
        IForecastHelper forecastHelper,
        IUnitConversionFactory unitConversionFactory,
        IPreferences preferences
    )
    {
        _forecastHelper = forecastHelper;
        _unitConversionFactory = unitConversionFactory;
        _preferences = preferences;
    }

    /// <summary>
    /// The status lookup is read before any check, so the summary must hold a status entry under
    /// the AirTemperature key.
    /// </summary>
    public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
    {
        var viewModel = new ForecastCardItemViewModel() {
            DataStatus = dto.DataStatus[ForecastDataSource.AirTemperature.ToString()],
            DataSource = dto.DataSources?.GetIfExists(ForecastDataSource.AirTemperature.ToString())
        };

        if (viewModel.DataStatus != ForecastDataStatus.Error)
        {
            var temperatureConverter = _unitConversionFactory.CreateTemperatureConverter();

            // Each series is optional, and a missing key gives null for that value.
            var temperatureMeasure = dto.Data.ContainsKey(ForecastDataSource.AirTemperature.ToString())
                ? _forecastHelper.GetClosestToNowMeasure(
                    dto.Data[ForecastDataSource.AirTemperature.ToString()],
                    dto.DateTimeOffset)?.Value
                : null;

            var humidityMeasure = dto.Data.ContainsKey(ForecastDataSource.Humidity.ToString())
                ? _forecastHelper.GetClosestToNowMeasure(
                    dto.Data[ForecastDataSource.Humidity.ToString()],
                    dto.DateTimeOffset)?.Value
                : null;

            var conditionMeasure = dto.Data.ContainsKey(ForecastDataSource.Weather.ToString())
                ? _forecastHelper.GetClosestToNowMeasure(
                    dto.Data[ForecastDataSource.Weather.ToString()],
                    dto.DateTimeOffset)
                : null;

            viewModel.Title = Strings.Forecast_WeatherForecast;
            viewModel.Coordinates = dto.Coordinates;
            viewModel.Type = ForecastType.WeatherForecast;
            viewModel.ConditionValue = conditionMeasure?.Value;
            // The temperature text appears only when both a weather value and a temperature exist,
            // so a temperature with no weather value shows nothing.
            viewModel.ConditionValueText = conditionMeasure?.Value is not null && temperatureMeasure is not null
                ? temperatureConverter.GetString(_preferences.UserPreferences.TemperatureUnit.Id, temperatureMeasure!.Value)
                : "";
            // Humidity is stored as a fraction, so 0.5 becomes "Humidity 50%".
            viewModel.ConditionText = humidityMeasure != null
                ? $"Humidity {humidityMeasure * 100}%"
                : "";

            if(conditionMeasure?.Value != null)
            {
                // The indicator depends on the hour at the forecast location, not on the device's
                // clock.
                var now = _forecastHelper.GetLocationNow(dto.DateTimeOffset);
                viewModel.ConditionIndicator = _forecastHelper.GetWeatherForecastConditionIndicator(
                    conditionMeasure.Value!.Value, now.Hour);
            }

            // IsNow and the time text follow the weather measure's date, even when the temperature
            // came from a different measure.
            viewModel.IsNow = _forecastHelper.IsNowMeasure(conditionMeasure?.Date, dto.DateTimeOffset);
            viewModel.MeasureTimeText = _forecastHelper.GetMeasureTimeString(conditionMeasure?.Date, dto.DateTimeOffset);
        }

        return viewModel;
    }
}
