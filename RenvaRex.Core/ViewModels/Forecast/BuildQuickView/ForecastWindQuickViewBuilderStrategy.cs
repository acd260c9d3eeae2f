/*
 * Builds the wind quick-view card. The value comes from "WindSpeed", and the indicator, text and
 * measure time come from "WindDirection". Unless the "WindSpeed" status is Error, each series is
 * reduced to the measure the forecast helper picks as closest to now. The speed is then formatted
 * in the user's preferred speed unit.
 */
using System;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView
{
    public class ForecastWindQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private IUnitConversionFactory _unitConversionFactory;
        private IForecastHelper _forecastHelper;
        private IPreferences _preferences;

        public ForecastWindQuickViewBuilderStrategy(IForecastHelper forecastHelper, IUnitConversionFactory unitConversionFactory, IPreferences preferences)
        {
            this._forecastHelper = forecastHelper;
            this._unitConversionFactory = unitConversionFactory;
            this._preferences = preferences;
        }

        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var model = new ForecastCardItemViewModel();
            ISpeedConverter speedConverter = this._unitConversionFactory.CreateSpeedConverter();
            var key = "WindSpeed";
            // Only the "WindSpeed" status and source are read; the direction series is used
            // without a status check of its own.
            model.DataStatus = dto.DataStatus[key];
            model.DataSource = dto.DataSources?.GetIfExists(key);

            // With an Error status the card holds nothing but DataStatus and DataSource.
            if (model.DataStatus != ForecastDataStatus.Error)
            {
                double? conditionVal = dto.Data.ContainsKey(key) ? _forecastHelper.GetClosestToNowMeasure(dto.Data[key], dto.DateTimeOffset)?.Value : null;

                // Reassigning key switches the lookups below to the direction series.
                key = "WindDirection";
                var conditionMeas = dto.Data.ContainsKey(key) ? _forecastHelper.GetClosestToNowMeasure(dto.Data[key], dto.DateTimeOffset) : null;

                model.Title = Strings.Forecast_WindForecast;
                model.Coordinates = dto.Coordinates;
                model.Type = ForecastType.WindForecast;
                model.ConditionValue = conditionVal;
                // A missing speed gives an empty value text.
                model.ConditionValueText = conditionVal.HasValue ? speedConverter.GetString(_preferences.UserPreferences.SpeedUnit.Id, conditionVal.Value) : $"";
                model.ConditionIndicator = conditionMeas?.Description?.ToLower();
                model.ConditionText = conditionMeas?.Description;

                // The time fields come from the direction measure's date, so a speed reading
                // without direction data gets a null date.
                model.IsNow = _forecastHelper.IsNowMeasure(conditionMeas?.Date, dto.DateTimeOffset);
                model.MeasureTimeText = _forecastHelper.GetMeasureTimeString(conditionMeas?.Date, dto.DateTimeOffset);
            }

            return model;
        }
    }
}
