/*
 * Builds the moon phase quick-view card from the summary's "AstronomyPhases" data. Build reads
 * that key's status and source and, unless the status is Error, pulls the "Illumination" and
 * "Phase" measures and formats them through the forecast helper. It also works out a measure date
 * from the current clock and the location's offset.
 */
using System;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView
{
    public class ForecastMoonQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private IForecastHelper _forecastHelper;

        public ForecastMoonQuickViewBuilderStrategy(IForecastHelper forecastHelper)
        {
            this._forecastHelper = forecastHelper;
        }

        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var model = new ForecastCardItemViewModel();

            var key = "AstronomyPhases";
            model.DataStatus = dto.DataStatus[key];
            model.DataSource = dto.DataSources?.GetIfExists(key);

            // On Error the card carries only DataStatus and DataSource, and every display field
            // keeps its default.
            if (model.DataStatus != ForecastDataStatus.Error)
            {
                var illumination = dto.Data.ContainsKey(key) ? dto.Data[key].FirstOrDefault(m => m.Description == "Illumination")?.Value : null;
                var phase = dto.Data.ContainsKey(key) ? dto.Data[key].FirstOrDefault(m => m.Description == "Phase")?.Value : null;

                model.Title = Strings.Forecast_MoonPhase;
                model.Coordinates = dto.Coordinates;
                model.Type = ForecastType.MoonPhase;
                model.ConditionValue = illumination;
                // Illumination is a fraction, so 0.4567 gives "45.7%"; a missing value gives an
                // empty string.
                model.ConditionValueText = (illumination.HasValue) ? $"{illumination.Value * 100:0.#}%" : "";
                model.ConditionText = phase.HasValue ? _forecastHelper.GetMoonPhaseFromNumber(phase.Value) : "";
                // Turns the phase text into an indicator key, so a text such as "Full Moon"
                // becomes "full_moon".
                model.ConditionIndicator = model.ConditionText != null ? model.ConditionText.ToLower().Replace(" ", "_") : "";

                // day is the whole-day gap between the device's local date and the location's date
                // (UTC plus DateTimeOffset hours); at 02:00 UTC on the 5th with offset -5 and a
                // device dated the 5th, the location is on the 4th and day is 1.
                var day = (DateTime.Now.Date - DateTime.UtcNow.AddHours(dto.DateTimeOffset).Date).Days;
                var measureDate = dto.DateTime.AddHours(DateTime.UtcNow.Hour).AddHours(dto.DateTimeOffset).AddDays(day);

                model.IsNow = _forecastHelper.IsNowMeasure(measureDate, dto.DateTimeOffset);
                model.MeasureTimeText = _forecastHelper.GetMeasureTimeString(measureDate, dto.DateTimeOffset);
            }

            return model;
        }
    }
}
