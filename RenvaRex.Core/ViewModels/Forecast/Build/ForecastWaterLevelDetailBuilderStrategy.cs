/*
 * Fills a WaterLevelForecast from the "WaterLevel" series of a ForecastSummary, converting meter
 * readings into the user's preferred length unit. Build sets the data source and coordinates up
 * front, so both are filled even when the series is missing, then lets the caller's dataLoader
 * pick the current measure. Only when one is picked does CreateWaterLevelForecast look up the mean
 * level and the low and action flood thresholds in the same list. It then writes the reading, its
 * text, the time, the normal level and the flood stages, all in one unit.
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
    public class ForecastWaterLevelDetailBuilderStrategy : IForecastWaterLevelDetailBuilderStrategy
    {
        private readonly IForecastHelper _forecastHelper;
        private readonly IPreferences _preferences;
        private readonly IUnitConversionFactory _unitConversionFactory;

        public ForecastWaterLevelDetailBuilderStrategy(
            IForecastHelper forecastHelper,
            IPreferences preferences,
            IUnitConversionFactory unitConversionFactory)
        {
            _forecastHelper = forecastHelper;
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        /// <summary>
        /// If the key is absent or dataLoader returns null, DataSource and Coordinates are the only
        /// properties written.
        /// </summary>
        public void Build(WaterLevelForecast forecast, ForecastSummary dto, Func<IList<Services.WebApi.Measure>, Services.WebApi.Measure> dataLoader)
        {
            var parameterKey = string.Empty;
            Services.WebApi.Measure measure = null;
            var lengthConverter = _unitConversionFactory.CreateLengthConverter();

            forecast.DataSource = dto.DataSources?.GetIfExists("WaterLevel");
            forecast.Coordinates = dto.Coordinates;

            if (dto.Data.ContainsKey("WaterLevel"))
            {
                var lengthUnit = _preferences.UserPreferences.LengthUnit.Id;

                parameterKey = "WaterLevel";
                var waterLevel = dto.Data[parameterKey];
                var waterLevelFlood_Action = waterLevel?.FirstOrDefault(m => m.Description?.Contains("WaterLevelFlood_Action") == true && m.Value.HasValue);
                var waterLevelFlood_Low = waterLevel?.FirstOrDefault(m => m.Description?.Contains("WaterLevelFlood_Low") == true && m.Value.HasValue);
                var normalLevel = waterLevel?.FirstOrDefault(m => m.Description == "WaterLevelMean")?.Value;
                measure = dataLoader(waterLevel);

                if (measure != null)
                {
                    CreateWaterLevelForecast(forecast, dto, measure, lengthConverter, lengthUnit, waterLevel);
                }
            }
        }

        private void CreateWaterLevelForecast(WaterLevelForecast forecast, ForecastSummary dto, Services.WebApi.Measure measure, ILengthConverter lengthConverter, LengthUnit lengthUnit, IList<Services.WebApi.Measure> waterLevelList)
        {
            // Flood thresholds match Description as a substring and require a value, while the
            // mean level needs the exact Description "WaterLevelMean". In each case the first
            // matching entry is used.
            var waterLevelFlood_Action = waterLevelList?.FirstOrDefault(m => m.Description?.Contains("WaterLevelFlood_Action") == true && m.Value.HasValue);
            var waterLevelFlood_Low = waterLevelList?.FirstOrDefault(m => m.Description?.Contains("WaterLevelFlood_Low") == true && m.Value.HasValue);
            var normalLevel = waterLevelList?.FirstOrDefault(m => m.Description == "WaterLevelMean")?.Value;

            // Readings are in meters and are converted with one decimal in the text. A null
            // reading leaves ConditionValue null and the text empty.
            forecast.ConditionValue = measure.Value == null ? null : lengthConverter.ConvertFromMeters(lengthUnit, (double)measure.Value.Value);
            forecast.ConditionValueText = measure.Value == null ? "" : $"{ lengthConverter.GetString(lengthUnit, (double)measure.Value.Value, 1)}";
            // dto.DateTimeOffset is in hours, so a value of -5 gives the measure's date a -05:00
            // offset.
            forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));
            // NormalLevel stays null when no mean entry exists. Its unit abbreviation is still
            // written, so the label and the flood stages share one unit.
            forecast.NormalLevel = normalLevel == null ? null : lengthConverter.ConvertFromMeters(lengthUnit, normalLevel.Value);
            var unitAbbreviation = lengthConverter.GetAbbreviation(lengthUnit);
            forecast.NormalLevelUnitOfMeasure = unitAbbreviation;

            // A flood stage is built only when its threshold was found; otherwise the property is
            // left as it was.
            if (waterLevelFlood_Low?.Value != null && waterLevelFlood_Low.Value.HasValue)
            {
                forecast.FloodStageLow = new FloodStageRegister(FloodStage.Low, lengthConverter.ConvertFromMeters(lengthUnit, waterLevelFlood_Low.Value.Value), unitAbbreviation);
            }

            if (waterLevelFlood_Action?.Value != null && waterLevelFlood_Action.Value.HasValue)
            {
                forecast.FloodStageAction = new FloodStageRegister(FloodStage.Action, lengthConverter.ConvertFromMeters(lengthUnit, waterLevelFlood_Action.Value.Value), unitAbbreviation);
            }
        }
    }
}
