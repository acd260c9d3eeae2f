/*
 * Fills a WaterFlowForecast from the "WaterFlow" series of a ForecastSummary, converting
 * cubic-meter readings into the user's preferred unit. Build records the data source, looks up the
 * series and lets the caller's dataLoader pick the current measure. Only if one is found does it
 * pass everything to CreateWaterFlowForecast, which sets the condition value and text, the time,
 * coordinates, unit acronym and the low and action flood stages. The unit choice comes from the
 * LengthUnit preference and is handed to the volume converter.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastWaterFlowDetailBuilderStrategy : IForecastWaterFlowDetailBuilderStrategy
    {
        private readonly IForecastHelper _forecastHelper;
        private readonly IPreferences _preferences;
        private readonly IUnitConversionFactory _unitConversionFactory;

        public ForecastWaterFlowDetailBuilderStrategy(
            IForecastHelper forecastHelper,
            IPreferences preferences,
            IUnitConversionFactory unitConversionFactory)
        {
            _forecastHelper = forecastHelper;
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        /// <summary>
        /// When the key is absent or dataLoader returns null, only DataSource is written.
        /// Coordinates are set only inside CreateWaterFlowForecast, so they stay untouched in that
        /// case.
        /// </summary>
        public void Build(WaterFlowForecast forecast, ForecastSummary dto, Func<IList<Services.WebApi.Measure>, Services.WebApi.Measure> dataLoader)
        {
            var parameterKey = string.Empty;
            Services.WebApi.Measure measure = null;
            var lengthConverter = _unitConversionFactory.CreateLengthConverter();

            forecast.DataSource = dto.DataSources?.GetIfExists("WaterFlow");

            if (dto.Data.ContainsKey("WaterFlow"))
            {
                var volumeConverter = _unitConversionFactory.CreateVolumeConverter();
                var lengthUnit = _preferences.UserPreferences.LengthUnit.Id;

                parameterKey = "WaterFlow";
                var waterFlow = dto.Data[parameterKey];
                measure = dataLoader(waterFlow);

                if (measure != null)
                {
                    CreateWaterFlowForecast(forecast, dto, measure, volumeConverter, lengthUnit, waterFlow);
                }
            }
        }

        private void CreateWaterFlowForecast(WaterFlowForecast forecast, ForecastSummary dto, Services.WebApi.Measure measure, IVolumeConverter volumeConverter, LengthUnit lengthUnit, IList<Services.WebApi.Measure> waterFlowList)
        {
            forecast.Coordinates = dto.Coordinates;
            // Readings are in cubic meters. The text is the converter's string with one decimal
            // followed by "/s", so the flow reads as volume per second. A missing value leaves
            // ConditionValue null and the text empty.
            forecast.ConditionValue = measure.Value == null ? null : volumeConverter.ConvertFromCubicMeters(lengthUnit, measure.Value.Value);
            forecast.ConditionValueText = measure.Value == null ? "" : $"{ volumeConverter.GetString(lengthUnit, measure.Value.Value, 1)}/s";
            forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));

            // Description is matched as a substring, and only entries that carry a value count.
            // The first qualifying entry wins, and later duplicates are ignored.
            var waterLevelFlood_Action = waterFlowList?.FirstOrDefault(m => m.Description?.Contains("WaterFlowFlood_Action") == true && m.Value.HasValue);
            var waterLevelFlood_Low = waterFlowList?.FirstOrDefault(m => m.Description?.Contains("WaterFlowFlood_Low") == true && m.Value.HasValue);

            var unitOfMeasureAcronym = volumeConverter.GetAcronym(lengthUnit);
            forecast.UnitOfMeasureAcronym = unitOfMeasureAcronym;

            var unitAbbreviation = volumeConverter.GetAbbreviation(lengthUnit);

            // Each flood stage is created only when its threshold was found; otherwise the
            // property keeps whatever it held. Thresholds go through the same cubic-meter
            // conversion and unit as the reading.
            if (waterLevelFlood_Low?.Value != null && waterLevelFlood_Low.Value.HasValue)
            {
                forecast.FloodStageLow = new FloodStageRegister(FloodStage.Low, volumeConverter.ConvertFromCubicMeters(lengthUnit, waterLevelFlood_Low.Value.Value), unitAbbreviation);
            }

            if (waterLevelFlood_Action?.Value != null && waterLevelFlood_Action.Value.HasValue)
            {
                forecast.FloodStageAction = new FloodStageRegister(FloodStage.Action, volumeConverter.ConvertFromCubicMeters(lengthUnit, waterLevelFlood_Action.Value.Value), unitAbbreviation);
            }
        }
    }
}
