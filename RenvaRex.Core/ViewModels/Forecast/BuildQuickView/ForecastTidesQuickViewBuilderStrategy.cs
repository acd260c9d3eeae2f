/*
 * Builds the tidal-state quick-view card from the summary's "Tide" data. Build returns a dedicated
 * error card when the status is Error or DoesNotApplyToLocation. Otherwise it takes the measure
 * the forecast helper picks as closest to now and compares it with the next measure in the list to
 * tell a rise from a fall. The height is formatted in the user's preferred length unit. The two
 * private builders supply the fixed text for the two error cards.
 */
using System;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;
using Strings = RenvaRex.Core.Resources.Strings;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView
{
    public class ForecastTidesQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private IUnitConversionFactory _unitConversionFactory;
        private IForecastHelper _forecastHelper;
        private IPreferences _preferences;

        public ForecastTidesQuickViewBuilderStrategy(IForecastHelper forecastHelper, IUnitConversionFactory unitConversionFactory, IPreferences preferences)
        {
            this._forecastHelper = forecastHelper;
            this._unitConversionFactory = unitConversionFactory;
            this._preferences = preferences;
        }

        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var key = "Tide";
            var dataStatus = dto.DataStatus[key];

            // Both status checks run before any data is read, so these two statuses never reach
            // the measurement code below.
            if (dataStatus == ForecastDataStatus.Error)
                return this.BuildErrorCardModel();

            if (dataStatus == ForecastDataStatus.DoesNotApplyToLocation)
                return this.BuildDoesNotApplyToLocationCardModel();

            var model = new ForecastCardItemViewModel();
            ILengthConverter lengthConverter = this._unitConversionFactory.CreateLengthConverter();
            Measure conditionMeas = null;
            double? nextMeasVal = null;
            if (dto.Data.ContainsKey(key))
            {
                // When the helper finds no measure, conditionMeas stays null, and the card gets a
                // null value and text and an empty value text.
                conditionMeas = _forecastHelper.GetClosestToNowMeasure(dto.Data[key], dto.DateTimeOffset);
                if (conditionMeas != null)
                {
                    var measurementList = dto.Data[key];
                    // The next measure is found by list position, and IndexOf returns the first
                    // matching entry. When the closest measure is the last in the list, there is
                    // no next value and no indicator.
                    var conditionMeasIndex = measurementList.IndexOf(conditionMeas);

                    if (conditionMeasIndex < (measurementList.Count - 1))
                    {
                        nextMeasVal = measurementList[conditionMeasIndex + 1].Value;
                    }
                }
            }

            double? conditionVal = conditionMeas?.Value;
            string conditionText = conditionMeas?.Description;

            model.Title = Strings.Forecast_TidalStates;
            model.Coordinates = dto.Coordinates;
            model.Type = ForecastType.TidalStates;
            model.DataStatus = dataStatus;
            model.DataSource = dto.DataSources?.GetIfExists(key);
            model.ConditionValue = conditionVal;
            // The converted height string is lowercased, and a missing value gives an empty
            // string.
            model.ConditionValueText = conditionVal.HasValue ? lengthConverter.GetString(_preferences.UserPreferences.LengthUnit.Id, conditionVal.Value, 1).ToLower() : $"";
            model.ConditionText = conditionText;

            // The indicator is set only when both values exist and differ: current 1.2 and next
            // 1.5 gives "dropgreen", current 1.5 and next 1.2 gives "dropred", and equal values
            // leave it unset.
            if (conditionVal != null && nextMeasVal != null)
            {
                if (conditionVal != nextMeasVal)
                    model.ConditionIndicator = nextMeasVal > conditionVal ? "dropgreen" : "dropred";
            }

            // The time fields use the closest measure's date, which is passed as null when no
            // measure was found.
            model.IsNow = _forecastHelper.IsNowMeasure(conditionMeas?.Date, dto.DateTimeOffset);
            model.MeasureTimeText = _forecastHelper.GetMeasureTimeString(conditionMeas?.Date, dto.DateTimeOffset);

            return model;
        }

        /// <summary>
        /// Card shown for an Error status, offering a retry action and carrying the Error status.
        /// </summary>
        private IForecastCardItemViewModel BuildErrorCardModel()
        {
            return new ForecastCardErrorItemViewModel()
            {
                Title = Strings.TidalForecast,
                Subtitle = Strings.IssueCollectingTidalData,
                ActionTitle = Strings.Retry,
                Type = ForecastType.TidalStates,
                DataStatus = ForecastDataStatus.Error
            };
        }

        /// <summary>
        /// Card for a location the data marks as not subject to tides, offering an action to report
        /// it as tidal.
        /// </summary>
        private IForecastCardItemViewModel BuildDoesNotApplyToLocationCardModel()
        {
            return new ForecastCardErrorItemViewModel()
            {
                Title = Strings.TidalForecast,
                Subtitle = Strings.LocationNotSubjectToTides,
                ActionTitle = Strings.ReportAsTidal,
                Type = ForecastType.TidalStates,
                DataStatus = ForecastDataStatus.DoesNotApplyToLocation
            };
        }
    }
}
