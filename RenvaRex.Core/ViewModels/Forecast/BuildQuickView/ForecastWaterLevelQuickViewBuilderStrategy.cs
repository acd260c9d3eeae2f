/*
 * Builds the quick-view card for water level from a forecast summary, reading the "WaterLevel"
 * status first and filling the card only when that status is not Error. Otherwise it takes the
 * measure closest to now through the forecast helper, formats it with the length converter, and
 * sets the title, coordinates, type and measure time text.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;
using System;
using System.Text;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView
{
    public class ForecastWaterLevelQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private readonly IUnitConversionFactory _unitConversionFactory;
        private readonly IForecastHelper _forecastHelper;
        private readonly IPreferences _preferences;

        public ForecastWaterLevelQuickViewBuilderStrategy(IForecastHelper forecastHelper, IUnitConversionFactory unitConversionFactory, IPreferences preferences)
        {
            _forecastHelper = forecastHelper;
            _unitConversionFactory = unitConversionFactory;
            _preferences = preferences;
        }
        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var result = new ForecastCardItemViewModel();
            var levelConverter = _unitConversionFactory.CreateLengthConverter();
            const string forecastKey = "WaterLevel";

            // The status is read first because it gates everything else; an Error card carries
            // only this status, with its title, value and text left at the view model's defaults.
            result.DataStatus = dto.DataStatus[forecastKey];

            if (result.DataStatus != ForecastDataStatus.Error)
            {
                // A missing "WaterLevel" series gives a null measure, which leads to a null
                // condition value, empty text and a null date for the time string.
                var value = dto.Data.ContainsKey(forecastKey)
                    ? _forecastHelper.GetClosestToNowMeasure(dto.Data[forecastKey], dto.DateTimeOffset)
                    : null;

                result.Title = Strings.Forecast_WaterLevel;
                result.Coordinates = dto.Coordinates;
                result.Type = ForecastType.WaterLevel;
                result.ConditionValue = value?.Value;
                result.ConditionValueText = value?.Value.HasValue ?? false
                    ? levelConverter.GetString(_preferences.UserPreferences.LengthUnit.Id, (float)value.Value!, 1)
                    : "";
                result.ConditionIndicator = "";
                result.MeasureTimeText = _forecastHelper.GetMeasureTimeString(value?.Date, dto.DateTimeOffset);
            }
            return result;
        }
    }
}
