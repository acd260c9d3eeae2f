/*
 * Builds the sun quick-view card from the summary's "Astronomy" data. It reads the status and
 * source first and, unless the status is Error, fills the card from the "SunRise" and "SunSet"
 * measurement dates. The forecast helper turns those two times into remaining daylight. A measure
 * date built from the current clock drives IsNow and the measure time text, the same way as on the
 * moon card.
 */
using System;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView
{
    public class ForecastSunQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
    {
        private IForecastHelper _forecastHelper;
        private IPreferences _preferences;

        public ForecastSunQuickViewBuilderStrategy(IForecastHelper forecastHelper, IPreferences preferences)
        {
            this._forecastHelper = forecastHelper;
            this._preferences = preferences;
        }

        public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
        {
            var model = new ForecastCardItemViewModel();

            var key = "Astronomy";
            var dataMeasurements = (System.Collections.Generic.IList<Measure>)null;
            model.DataStatus = dto.DataStatus[key];
            model.DataSource = dto.DataSources?.GetIfExists(key);

            // With an Error status only DataStatus and DataSource are set.
            if (model.DataStatus != ForecastDataStatus.Error)
            {
                if (dto.Data.ContainsKey(key))
                {
                    dataMeasurements = dto.Data[key];
                }

                // A missing "Astronomy" entry leaves dataMeasurements null, so both dates come out
                // null through the null-conditional chain.
                var sunrise = dataMeasurements?.FirstOrDefault(m => m.Description == "SunRise")?.Date;
                var sunset = dataMeasurements?.FirstOrDefault(m => m.Description == "SunSet")?.Date;

                var timeFormat = this._preferences.UserPreferences.TimeFormat.Id;

                TimeSpan remainingDaylight;
                // Title, Type and the condition fields are set only when both dates exist;
                // otherwise they keep their defaults, but the card still gets its time fields
                // below.
                if (sunrise.HasValue && sunset.HasValue)
                {
                    remainingDaylight = _forecastHelper.GetRemainingDaylightTime(sunrise.Value, sunset.Value, dto.DateTimeOffset);

                    model.Title = Strings.Forecast_SunForecast;
                    model.Coordinates = dto.Coordinates;
                    model.Type = ForecastType.Sun;
                    // Remaining daylight is stored in hours with a fraction, so 2 h 30 min gives
                    // 2.5.
                    model.ConditionValue = (float)remainingDaylight.TotalHours;
                    model.ConditionValueText = remainingDaylight.ToTimeQuantityString();
                    model.ConditionIndicator = "sunHorizon";
                }

                // Adds the current UTC hour and the location offset to dto.DateTime, then shifts
                // it by the day gap between the device date and the location date.
                var day = (DateTime.Now.Date - DateTime.UtcNow.AddHours(dto.DateTimeOffset).Date).Days;
                var measureDate = dto.DateTime.AddHours(DateTime.UtcNow.Hour).AddHours(dto.DateTimeOffset).AddDays(day);

                model.IsNow = _forecastHelper.IsNowMeasure(measureDate, dto.DateTimeOffset);
                model.MeasureTimeText = _forecastHelper.GetMeasureTimeString(measureDate, dto.DateTimeOffset);
            }

            return model;
        }
    }
}
