/*
 * Builds the quick-view card for water flow from a forecast summary. It picks the measure closest
 * to now from the "WaterFlow" series through the forecast helper, formats it with the volume
 * converter as a per-second rate, and copies the summary's coordinates, status and source onto a
 * new card view model. The helper also decides whether that measure counts as now and supplies its
 * time text, both relative to the summary's offset.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;
using System;
using System.Text;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView
{
    public class ForecastWaterFlowQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private readonly IUnitConversionFactory _unitConversionFactory;
        private readonly IForecastHelper _forecastHelper;
        private readonly IPreferences _preferences;

        public ForecastWaterFlowQuickViewBuilderStrategy(IForecastHelper forecastHelper, IUnitConversionFactory unitConversionFactory, IPreferences preferences)
        {
            _forecastHelper = forecastHelper;
            _unitConversionFactory = unitConversionFactory;
            _preferences = preferences;
        }

        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var result = new ForecastCardItemViewModel();
            var volumeConverter = _unitConversionFactory.CreateVolumeConverter();
            const string forecastKey = "WaterFlow";

            // When the summary has no "WaterFlow" series, value stays null and every field derived
            // from it falls back: a null condition value, empty text, and a null date passed to
            // the helper.
            var value = dto.Data.ContainsKey(forecastKey)
                ? _forecastHelper.GetClosestToNowMeasure(dto.Data[forecastKey], dto.DateTimeOffset)
                : null;

            result.Title = Strings.Forecast_WaterFlow;
            result.Coordinates = dto.Coordinates;
            result.DataStatus = dto.DataStatus[forecastKey];
            // When DataSources is null the lookup is skipped and the source stays null.
            result.DataSource = dto.DataSources?.GetIfExists(forecastKey);
            result.Type = ForecastType.WaterFlow;
            result.ConditionValue = value?.Value;
            // Text is built only when a measure exists and holds a value; "/s" is appended to the
            // converter output to show flow per second.
            result.ConditionValueText = value?.Value.HasValue ?? false
                ? volumeConverter.GetString(_preferences.UserPreferences.LengthUnit.Id, (float)value.Value!, 1) + "/s"
                : "";
            result.ConditionIndicator = "";
            result.IsNow = _forecastHelper.IsNowMeasure(value?.Date, dto.DateTimeOffset);
            result.MeasureTimeText = _forecastHelper.GetMeasureTimeString(value?.Date, dto.DateTimeOffset);
            return result;
        }
    }
}
