/*
 * Builds the wave quick-view card. Its numeric value comes from the "WavesHeight" data, and its
 * indicator, text and time come from the "WavesDirection" data. Unless the "WavesHeight" status is
 * Error, each series is reduced to the measure the forecast helper picks as closest to now. The
 * height is then formatted in the user's preferred length unit.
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
    public class ForecastWavesHeightQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private IUnitConversionFactory _unitConversionFactory;
        private IForecastHelper _forecastHelper;
        private IPreferences _preferences;

        public ForecastWavesHeightQuickViewBuilderStrategy(IForecastHelper forecastHelper, IUnitConversionFactory unitConversionFactory, IPreferences preferences)
        {
            this._forecastHelper = forecastHelper;
            this._unitConversionFactory = unitConversionFactory;
            this._preferences = preferences;
        }

        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var model = new ForecastCardItemViewModel();
            ILengthConverter lengthConverter = this._unitConversionFactory.CreateLengthConverter();
            var key = "WavesHeight";
            // Status and source come from "WavesHeight" only; the direction series has no status
            // check of its own.
            model.DataStatus = dto.DataStatus[key];
            model.DataSource = dto.DataSources?.GetIfExists(key);

            // On Error only DataStatus and DataSource are set.
            if (model.DataStatus != ForecastDataStatus.Error)
            {
                double? conditionVal = dto.Data.ContainsKey(key) ? _forecastHelper.GetClosestToNowMeasure(dto.Data[key], dto.DateTimeOffset)?.Value : null;

                // key is reused here, so from this point on it names the direction series.
                key = "WavesDirection";
                var conditionMeas = dto.Data.ContainsKey(key) ? _forecastHelper.GetClosestToNowMeasure(dto.Data[key], dto.DateTimeOffset) : null;

                model.Title = Strings.Forecast_WavesHeight;
                model.Coordinates = dto.Coordinates;
                model.Type = ForecastType.WavesHeight;
                model.ConditionValue = conditionVal;
                model.ConditionValueText = conditionVal.HasValue ? lengthConverter.GetString(_preferences.UserPreferences.LengthUnit.Id, conditionVal.Value, 1) : $"";
                // The direction description is lowercased for the indicator and kept as it is for
                // the text, and both are null when there is no direction measure.
                model.ConditionIndicator = conditionMeas?.Description?.ToLower();
                model.ConditionText = conditionMeas?.Description;

                // IsNow and the time text follow the direction measure's date, not the height
                // measure's, so they get a null date when direction data is missing even if a
                // height exists.
                model.IsNow = _forecastHelper.IsNowMeasure(conditionMeas?.Date, dto.DateTimeOffset);
                model.MeasureTimeText = _forecastHelper.GetMeasureTimeString(conditionMeas?.Date, dto.DateTimeOffset);
            }

            return model;
        }
    }
}
